/*
 * Display-ready account data with Storage and Avatar already formatted as strings by GetUserAsync.
 */
namespace Core
{
    public class MyAccountWrapper
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string Storage { get; set; }
        public string Avatar { get; set; }
    }
}
