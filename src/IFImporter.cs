/*
 * Contract for importing a list of locations with a handle and flags.
 */
using System.Collections.Generic;

namespace torneTec.EIF.Importer.Definitions
{
  public interface IFImporter
  {
    void Import( Container handle, List<Location> locations, Container flags);
  }
}
