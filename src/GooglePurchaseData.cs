using System.Text.Json;

// The purchase data and signature of a Google Play receipt: the receipt's "Payload" holds a JSON object whose "json"
// and "signature" are what receipt validation takes.
public class GooglePurchaseData {
	public string inAppPurchaseData;
	public string inAppDataSignature;

	public GooglePurchaseData (string receipt) {
		using (JsonDocument doc = JsonDocument.Parse (receipt)) {
			string payload = doc.RootElement.GetProperty ("Payload").GetString ();
			using (JsonDocument details = JsonDocument.Parse (payload)) {
				inAppPurchaseData = details.RootElement.GetProperty ("json").GetString ();
				inAppDataSignature = details.RootElement.GetProperty ("signature").GetString ();
			}
		}
	}
}
