/*
 * Names the user whose login attempts are cleared, together with a ClearLockoutSource value.
 */
namespace BraraRa.Models.Requests
{
    public class ClearLoginAttemptsModel
    {
        public string Username { get; set; }
        public Lib.ClearLockoutSource ClearLockoutSource { get; set; }
    }
}
