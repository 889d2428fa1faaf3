// Stand-in for the gameplay framework's Letterbox: the cinematic bars, on or off.
public class Letterbox
{
	public static Letterbox main = new Letterbox();

	public bool isEnabled;

	public void Enable(bool enable) { isEnabled = enable; }
}
