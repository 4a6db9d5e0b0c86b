// Stand-in for the datahandler module, which is not part of this project: it only lets CreateObject find one.
using System.Runtime.InteropServices;
using torneTec.EIF.Datahandler.Definitions;

namespace torneTec.EIF.Datahandler
{
  [ProgId( "torneTec.EIF.Datahandler")]
  public class Datahandler: Object, IDatahandler
  {
    public Datahandler(): base( "torneTec.EIF.Datahandler") { }
  }
}
