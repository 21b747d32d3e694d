// Stand-in for the Cardboard viewer SDK's GvrViewer: its trigger, pulled by the host for one frame.
public class GvrViewer {
	public static GvrViewer Instance = new GvrViewer ();
	public bool Triggered;
}
