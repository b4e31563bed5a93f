// Stand-in for the outside library AbLanguage: the language a translation change is about.
namespace AbLanguage.Model
{
    public class LanguageMeta
    {
    }
}
