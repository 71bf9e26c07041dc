/*
 * Empty placeholder type with no members beyond its constructor.
 */
namespace lormevex.TalnoRen.Mobile.ViewModels.Standard
{
    public class PageLinkViewModel
    {
        public PageLinkViewModel()
        {
        }
    }
}
