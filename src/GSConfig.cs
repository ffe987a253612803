/// <summary>
/// Play Games ids: placeholders for the ids the games console gives.
/// </summary>
public class GSConfig {
	public const string LB_1 = "LB_1";
	public const string ACH_1 = "ACH_1";
	public const string ACH_2 = "ACH_2";
	public const string ACH_3 = "ACH_3";
	public const string ACH_4 = "ACH_4";
	public const string ACH_5 = "ACH_5";
}
