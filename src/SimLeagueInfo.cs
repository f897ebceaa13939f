/*
 * Extends the protocol's UserLeague type with a single isApplyed flag.
 */
using proto.new_message;

public class SimLeagueInfo : UserLeague
{

		public bool isApplyed;
	public SimLeagueInfo ()
	{
	}
}
