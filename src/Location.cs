using System.Collections.Generic;
using System.IO;

namespace torneTec.EIF
{
  public class Location
  {
    public string Path;
    Dictionary<string, Dictionary<string, List<string>>> relations_;

    //------------------------------------------------------------------------

    // relations is an importer's LocationToObjType.
    public Location( string path, Dictionary<string, Dictionary<string, List<string>>> relations = null)
    {
      Path = path;
      relations_ = relations;
    }

    //------------------------------------------------------------------------

    public Stream OpenStream( FileMode mode)
    {
      return new FileStream( Path, mode);
    }

    //------------------------------------------------------------------------

    // The file's extension is its location type; the first type related to it is returned.
    public string GetObjType()
    {
      Dictionary<string, List<string>> _types;
      if( relations_ == null || !relations_.TryGetValue( System.IO.Path.GetExtension( Path), out _types)) return null;
      return _types["0"][0];
    }
  }
}
