/*
 * Static UnityEvents that let scripts signal one another without holding references: ground
 * contact, leaving, and one event per music track. SoundEngineAdapter's Start adds one listener to
 * each track event.
 */
using UnityEngine.Events;

public static class Events
{
    public static UnityEvent TouchingGround = new UnityEvent();
    public static UnityEvent NotTouchingGround = new UnityEvent();
    public static UnityEvent WeLeavin = new UnityEvent();
    public static UnityEvent Leave = new UnityEvent();

    public static UnityEvent ChangeHats = new UnityEvent();
    public static UnityEvent ChangeKicks = new UnityEvent();
    public static UnityEvent ChangeSnare = new UnityEvent();
    public static UnityEvent ChangeSynth = new UnityEvent();
    public static UnityEvent ChangeBass = new UnityEvent();
    public static UnityEvent ChangeFx = new UnityEvent();
    public static UnityEvent ChangePerc = new UnityEvent();
}
