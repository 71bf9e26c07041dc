/*
 * Declares one call that returns the application server's status as an AppServerStatus.
 */
using lormevex.TalnoRen.Domain.Models;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
  public interface IAlertServerConnector
  {
    AppServerStatus GetAppServerStatus();

  }
}
