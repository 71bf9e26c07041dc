/*
 * Contract for showing an action sheet with a title, cancel, destructive and extra buttons,
 * returning a string asynchronously.
 */
using Acr.UserDialogs;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Mobile.Services.Interfaces
{
    public interface IMessageBoxService
    {
        Task<string> ShowActionSheet(string title, string cancel, string destruction, params string[] buttons);
    }
}
