// Stand-in for RiseSdk, the ad SDK: it shows no ad and grants no reward. It prints each request on
// a line of its own and keeps the last one.
public class RiseSdk
{
	public static readonly RiseSdk Instance = new RiseSdk ();

	/// <summary>
	/// The last request, as printed.
	/// </summary>
	public string Last;

	public void ShowAd (string tag)
	{
		Request ("ad " + tag);
	}

	public void ShowRewardAd (int id)
	{
		Request ("reward ad " + id);
	}

	public void OnExit ()
	{
		Request ("exit");
	}

	void Request (string request)
	{
		Last = request;
		Console.WriteLine (request);
	}
}
