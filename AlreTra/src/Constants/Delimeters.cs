/*
 * Single-character separators for program, calculation and support values.
 */
namespace Constants
{
    public class Delimeters
    {
        public const char Program = '=';
        public const char Calculations = '|';
        public const char Support = ',';
    }
}
