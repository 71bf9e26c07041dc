/*
 * Declares a single activation call that reports success for an activation code as a bool.
 */
namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IActivationConnector
    {
          bool Activate(string activationCode);

    }
}
