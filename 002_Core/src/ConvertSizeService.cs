/*
 * Formats a byte count as a rounded number followed by a binary unit suffix.
 */
using System;

namespace Core
{
    public class ConvertSizeService : IConvertSizeService
    {
        public string GetConvertSize(long quota)
        {
            string[] sizes = new string[] { " B", " KB", " MB", " GB", " TB", " PB" };
            double tempCount = quota;
            double base1024 = 1024;
            int i = 0;

            // Divides by 1024 once per step; 1,572,864 becomes 1.5 after two steps and rounds to
            // 2, giving "2 MB".
            while (tempCount >= base1024)
            {
                tempCount /= base1024;
                i++;
            }

            return Math.Round(tempCount) + sizes[i];
        }
    }
}
