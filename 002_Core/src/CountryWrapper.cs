/*
 * One entry of the country list that GetCountriesAsync deserializes from the server.
 */
namespace Core
{
    public class CountryWrapper
    {
        public int Code { get; set; }

        public string Name { get; set; }

        public string QuamefenId { get; set; }
    }
}
