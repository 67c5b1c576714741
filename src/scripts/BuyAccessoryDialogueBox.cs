/// <summary>
/// Shows a native two-button purchase alert for one accessory, titled with its display name (or its
/// object name when that is empty) and type, and stating its coin price.
/// </summary>
public class BuyAccessoryDialogueBox
{
	private Accessory _oAccessory;
	
	public BuyAccessoryDialogueBox( Accessory oAccessory )
	{
		_oAccessory = oAccessory;
	}
	
	public void LaunchDisplay()
	{
		string sName = string.IsNullOrEmpty( _oAccessory.DisplayName ) ? _oAccessory.name : _oAccessory.DisplayName;
		string title = sName + " " + _oAccessory.Type;
		string message = "Buy " + sName + " For " + _oAccessory.Price + " Coins";
		EtceteraAndroid.showAlert( title, message, "Buy " + _oAccessory.Type, "Cancel" );
	}
}
