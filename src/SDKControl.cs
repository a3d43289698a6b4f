/// <summary>
/// Offer-wall glue: getFC is set when the free-coins offer wall opens.
/// </summary>
public class SDKControl {
	public static bool getFC;
}
