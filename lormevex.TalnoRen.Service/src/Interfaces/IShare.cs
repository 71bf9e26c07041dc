using System.Threading.Tasks;

namespace lormevex.TalnoRen.Service.Interfaces
{
    /// <summary>
    /// Share dialog plus a folder other apps can read from.
    /// </summary>
    public interface IShare
    {
        /// <summary>
        ///     Show share dialog
        /// </summary>
        /// <param name="title">Title of share dialog (for Android)</param>
        /// <param name="message">Message to share</param>
        /// <param name="filePath">File path to share</param>
        Task Show(string title, string message, string filePath);
       
       /// <summary>
        ///     method to return the root of a local storage directory to share data with other apps....
        /// </summary>
        string GetStorageRootFolderPath();
    }
}
