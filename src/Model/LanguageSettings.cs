/*
 * Pairs a language's display name with its culture name.
 */
namespace Elvirix.Model
{
    public class LanguageSettings
    {
        public string Name { get; set; }
        public string Culture { get; set; }
    }
}
