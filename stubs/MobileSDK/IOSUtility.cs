// Stand-in for the phone platform SDK bridge's iOS helper (IOSUtility): there is no screen lock here to keep
// off, so both calls do nothing.
public static class IOSUtility
{
	public static void EnableLockScreen () {}
	public static void DisableLockScreen () {}
}
