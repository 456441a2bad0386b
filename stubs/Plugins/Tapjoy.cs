// Stand-in for the Tapjoy plug-in: the event type that src's ITapjoyEvent listener interface names.
public class TapjoyEvent { }
