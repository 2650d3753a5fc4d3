/*
 * Lists the selectable interface languages, each member named in that language's own spelling.
 */
namespace Rendanex.Models
{
    public enum Languages
    {
        Český,
        Deutsche,
        English,
        Français,
        Lietuvių,
        Magyar,
        Nederlands,
        Polski,
        Русский,
        Slovenský,
        Suomi,
        Svenska,
        Українська
    }
}
