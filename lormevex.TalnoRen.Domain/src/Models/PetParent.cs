/*
 * A username and a flag for saving the password on the device, with no logic.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class PetParent
    {
        #region Properties

        public string Username { get; set; }

        public bool CanSavePasswordOnDevice { get; set; }

        #endregion Properties
    }
}
