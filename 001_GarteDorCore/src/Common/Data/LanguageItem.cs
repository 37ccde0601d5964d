/*
 * Plain holder of a language id and name, with a selection flag.
 */
namespace GarteDor.Core.Common.Data
{
    public class LanguageItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }        
    }
}
