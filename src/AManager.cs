// The game's mode settings, read from the stored settings each time they are asked for.
public class AManager {
	
	private static AManager s_Instance;
	
	public static AManager instance {
		get {
			if ( s_Instance == null ) {
				s_Instance = new AManager();
			}
			return s_Instance;
		}
	}
	
	public bool SplitScreen {
		get { return EPP.GetInt( Cnst.SPLIT_SCREEN, Cnst.FALSE ) == Cnst.TRUE; }
	}
	
	public bool SurvivalMode {
		get { return EPP.GetInt( Cnst.SURVIVAL_MODE, Cnst.FALSE ) == Cnst.TRUE; }
	}
}
