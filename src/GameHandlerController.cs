/*
 * Creates its own input listener object and connects three of its callbacks to methods that turn
 * touches into ZS_EVENT_MANAGER events. A tap starts emission only when the player state allows
 * it. Rocket slides and cannon rotation are forwarded without any checks.
 */
using UnityEngine;

public class GameHandlerController {
	public GameHandlerEvent m_opListen;
	public bool canCostFatigue;

    public GameHandlerController()
    {
        // Each constructor call makes a new GameObject named HandleEventListener, so two
        // controllers mean two listeners polling input; GameHandlerEvent.DestroyLocal removes it.
        m_opListen = new GameObject("HandleEventListener").AddComponent<GameHandlerEvent>();
        m_opListen.IsListen = true;
        m_opListen.m_onClickStart = OnClickStart;
        m_opListen.m_OnRocketDrag = OnRocketSlide;
        m_opListen.m_RotateCannon = OnRotateCannon;
    }

	public string log = string.Empty;

    public void OnClickStart(Vector3 point)
    {
        // The tap is ignored while screen touch is blocked, when no player exists, when it cannot
        // emit, or in any of the three rocket states.
        if ((ZSController.CanResponseScreenTouch == false) || PlayerController.instance == null || PlayerController.instance.IsCanEmission() == false || PlayerController.instance.m_playerType == PlayerType.RocketStay || PlayerController.instance.m_playerType == PlayerType.RocketExit || PlayerController.instance.m_playerType == PlayerType.RocketReady)
        {
            return;
        }

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)GameEventId.ID_UPDAYE_PLAYEVER, (object)PlayerType.EMISSION));

		// BuffLine.BuffListen is switched on only after the emission event has been sent.
		BuffLine.BuffListen = true;

    }

    public void OnRocketSlide(Vector3 fingerPos, float moveSpeed)
    {
        // The payload is an object array with fingerPos first and moveSpeed second, and receivers
        // must unpack it in that order.
        object[] objAr = { fingerPos, moveSpeed };
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)GameEventId.ID_UPDAYE_ROCKET_SLIDER, objAr));
    }

    private void OnRotateCannon()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)GameEventId.ID_UPDAYE_ROTATION_CANNON_SET_CANNON_DIRECTION, null));
    }
}
