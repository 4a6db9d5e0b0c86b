namespace torneTec.EIF
{
  // Handles and flags are only passed through the importers.
  public class Container
  {
  }
}
