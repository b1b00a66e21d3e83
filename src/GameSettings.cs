/// <summary>
/// Game-wide static switches. Each launch starts from these values, because this class never saves
/// them.
/// </summary>
public class GameSettings
{
    public static bool tunichRules = false;
    public static int tutorialVersion = 0;
    public static bool noVibrations = false,
                        vibrateAllPieces = false,
                        finishWithTunich = false,
                        fastExplosion = false,
                        startFromGame = true;
}
