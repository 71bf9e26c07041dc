// Stand-in for Acr.UserDialogs' PromptConfig: the texts of a dialog that asks for one line of text.
namespace Acr.UserDialogs
{
    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Placeholder { get; set; }
        public string Text { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
    }
}
