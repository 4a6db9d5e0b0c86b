/*
 * Empty interface with no members, implemented by the Datahandler class.
 */
namespace torneTec.EIF.Datahandler.Definitions
{
  public interface IDatahandler
  {
  }
}
