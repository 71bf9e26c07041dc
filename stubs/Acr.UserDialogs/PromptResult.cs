// Stand-in for Acr.UserDialogs' PromptResult: whether the prompt was answered with OK, and the text typed.
namespace Acr.UserDialogs
{
    public class PromptResult
    {
        public PromptResult(bool ok, string value)
        {
            Ok = ok;
            Value = value;
        }

        public bool Ok { get; }
        public string Value { get; }
    }
}
