// Stand-in for the outside BetterList<T> collection: a List<T> does the work its callers use.
public class BetterList<T> : System.Collections.Generic.List<T>
{
}
