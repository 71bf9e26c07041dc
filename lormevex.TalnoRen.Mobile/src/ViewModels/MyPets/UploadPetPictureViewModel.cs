/*
 * Gives a page a fixed image source and nothing else: the view model keeps no state, runs no
 * commands and calls no services.
 */
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.MyPets
{
    /// <summary>
    /// ImageResource builds a new ImageSource on every read instead of caching one.
    /// </summary>
    public class UploadPetPictureViewModel : BaseViewModel
    {
        /// <summary>
        /// Always returns the bundled default image, regardless of any pet.
        /// </summary>
        public ImageSource ImageResource { get { return ImageSource.FromFile("caninedefault"); } }

        /// <summary>
        /// The constructor takes no arguments, so it needs no services to create.
        /// </summary>
        public UploadPetPictureViewModel()
        {

        }


    }
}
