/*
 * Reads Unity input once per LateUpdate and turns it into callbacks for taps, drags, pinch or
 * scroll, and a rocket drag whose speed ramps up while a finger is held. Callers assign the public
 * delegate fields, and any field left null is skipped. Start picks the touch handler OnPhone as
 * the per-frame routine. The static fields isRocketStay and rocketSliderSpeed are shared by every
 * instance. When an NGUI object other than the root is under the pointer, taps go to m_onClickNGUI
 * and horizontal drag moves are dropped.
 */
using UnityEngine;

public class GameHandlerEvent : MonoBehaviour
{
    private onUpdate m_update;
    public onUpdate m_drawGizmos;

    public VoidVector3 m_onClick;
    public VoidVector3 m_onClickStart;
    public VoidVector3 m_onClickNGUI;

    public VoidVector3 m_onDragStart;
    public VoidVector3 m_onDrag;
    public VoidVector3 m_onDragEnd;

    public VoidFloatVector3 m_onScroll;
    public VoidFloat m_onDragMove;
    public RocketSlider m_OnRocketDrag;
    public RotateCannon m_RotateCannon;

    private bool isDrag = false;
    private float m_delta = 0.0f;
    private float m_touchDistance = 0.0f;
    private float m_currentDistance = 0.0f;
    private Vector2 m_touchFirstPoint;
    private Vector2 m_touchSecondPoint;

    private Vector2 m_touchsTwoCenterPoint;
    private Vector2 m_touchsTwoCenterPosition;
    private bool isTouch;



    public delegate void VoidVector3(Vector3 point);
    public delegate void VoidFloatVector3(float delta, Vector3 point);
    public delegate void VoidFloat(float delta);
    public delegate void onUpdate();
    public delegate void RocketSlider(Vector3 fingerPos,float moveSpeed);
	public delegate void RotateCannon();
	// 火箭是否停留阶段.
	public static bool isRocketStay = false;

    [SerializeField]
    private bool m_isListen = true;
    public bool IsListen
    {
        get { return m_isListen; }
        set { m_isListen = value; }
    }

    /// <summary>
    /// (-1,-1,0) marks that no press position is recorded, and OnWindow compares the current mouse
    /// position against it.
    /// </summary>
    Vector3 m_firstPoint = new Vector3(-1, -1, 0);
    Vector3 m_lastPoint = Vector3.zero;

    private float moveX;

    /// <summary>
    /// The value stays between 0 and 1 and grows by 0.4 per second of holding, so it reaches 1
    /// after 2.5 seconds, e.g. 60 frames of 1/60 s add 0.4.
    /// </summary>
    public static float rocketSliderSpeed = 0.0f;

    void Start()
    {
        m_update = OnPhone;
    }
    void LateUpdate()
    {
        if(IsListen == false)
        {
            return;
        }

        // m_update is assigned in Start, which Unity runs before the first LateUpdate.
        m_update();
    }

    void OnPhone()
    {
        // With two or more fingers only the first two are read, as a pinch.
        if (Input.touchCount >= 2)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_touchFirstPoint = Input.GetTouch(0).position;
                m_touchSecondPoint = Input.GetTouch(1).position;

                // The midpoint is captured only when a finger begins, so every later Scroll uses
                // that first centre even if the fingers slide.
                m_touchsTwoCenterPoint = (m_touchFirstPoint + m_touchSecondPoint) / 2;
                m_touchDistance = Vector2.Distance(m_touchFirstPoint, m_touchSecondPoint);
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                m_touchFirstPoint = Input.GetTouch(0).position;
                m_touchSecondPoint = Input.GetTouch(1).position;
                m_currentDistance = Vector2.Distance(m_touchFirstPoint, m_touchSecondPoint);

                // Gives the relative change in finger spacing since the last frame, e.g. 200 to
                // 220 pixels gives 0.1. The baseline is then reset so the next frame measures from
                // 220.
                m_delta = (m_currentDistance - m_touchDistance) / m_touchDistance;
                m_touchDistance = m_currentDistance;

                Scroll(m_delta, m_touchsTwoCenterPoint);
            }

            // Pinching never drives the rocket, so its speed is reset every multi-touch frame.
            rocketSliderSpeed = 0.0f;
        }
        else
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    ClickStart(Input.GetTouch(0).position);
                    isTouch = true;

                    // The mouse position at touch start is kept as the origin for the moveX
                    // computed on release.
                    m_lastPoint = Input.mousePosition;
                }

                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // The first Moved frame fires DragStart once, and every Moved frame, that one
                    // included, fires Drag.
                    if (!isDrag)
                    {
                        DragStart(Input.GetTouch(0).position);
                        isDrag = true;
                    }

                    Drag(Input.GetTouch(0).position);
                }

                if (Input.GetTouch(0).phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    isTouch = false;

                    // A touch that never moved counts as a click; otherwise it ends a drag.
                    if (!isDrag)
                    {
                        Click(Input.GetTouch(0).position);

                    }
                    else
                    {
                        DragEnd(Input.GetTouch(0).position);
                    }

                    isDrag = false;
                    // moveX is the world-space X distance from the start point to the release
                    // point, and it is sent to DragMove.
                    moveX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Camera.main.ScreenToWorldPoint(m_lastPoint).x;
                    m_lastPoint = Vector3.zero;
                    DragMove(moveX);
                }
            }
            else
            {
                isTouch = false;
            }

            // isRocketStay is static and set elsewhere; while it is false the rocket speed stays
            // at 0.
            if (isRocketStay)
            {
                if (isTouch)
                {
                    rocketSliderSpeed += 0.4f * Time.deltaTime;

                    if (rocketSliderSpeed >= 1.0f)
                    {
                        rocketSliderSpeed = 1.0f;
                    }
                }
                else
                {
                    rocketSliderSpeed = 0.0f;
                }

                // With no touches the mouse position is used, so RocketDrag still fires every
                // frame in the stay phase.
                RocketDrag(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition, rocketSliderSpeed);
            }
            else
            {
                rocketSliderSpeed = 0.0f;
            }
        }

    }

    /// <summary>
    /// Mouse version of OnPhone, with the same callbacks driven by the left button and the scroll
    /// wheel.
    /// </summary>
    private void OnWindow()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isDrag = false;
        }

        if (Input.GetMouseButton(0))
        {
            // Drag callbacks fire only while the cursor differs from m_firstPoint.
            if (m_firstPoint != Input.mousePosition)
            {
                if (!isDrag)
                {
                    DragStart(Input.mousePosition);
                    isDrag = true;
                }
                Drag(Input.mousePosition);
                // Every frame of a mouse drag also asks for a cannon rotation.
                OnRotateCannon();
            }
            rocketSliderSpeed += 0.4f * Time.deltaTime;

            if (rocketSliderSpeed >= 1.0f)
            {
                rocketSliderSpeed = 1.0f;
            }
        }
        else
        {
            rocketSliderSpeed = 0.0f;
        }

        // Called every frame whether or not the button is held, with speed 0 when it is up.
        RocketDrag(Input.mousePosition, rocketSliderSpeed);

        if (Input.GetMouseButtonUp(0))
        {
            if (!isDrag)
            {
                Click(Input.mousePosition);
            }
            else
            {
                DragEnd(Input.mousePosition);
            }



            // Here ClickStart fires on button release, using the release position.
            isDrag = false;
            if (!isDrag)
            {
                m_firstPoint = Input.mousePosition;
                m_lastPoint = Input.mousePosition;
                ClickStart(Input.mousePosition);
            }
            m_firstPoint = new Vector3(-1, -1, 0);
            moveX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Camera.main.ScreenToWorldPoint(m_lastPoint).x;
            m_lastPoint = Vector3.zero;
            DragMove(moveX);

        }

        // The wheel axis is 0 when idle, so Scroll fires only on frames with wheel movement.
        m_delta = Input.GetAxis("Mouse ScrollWheel");
        if (m_delta != 0.0f)
        {
            Scroll(m_delta, Input.mousePosition);
        }
    }

    private void ClickStart(Vector3 point)
    {
        // ClickStart also exempts an object named picMask, while Click exempts only UIRoot.
        if (UICamera.hoveredObject != null)
        {
            if (UICamera.hoveredObject.name != "UIRoot" && UICamera.hoveredObject.name != "picMask" )
            {
                ClickNGUI(point);
                return;
            }
        }
        if (m_onClickStart != null) m_onClickStart(point);
    }

    private void Click(Vector3 point)
    {
        if (UICamera.hoveredObject != null)
        {
            if (UICamera.hoveredObject.name != "UIRoot")
            {
                ClickNGUI(point);
                return;
            }
        }
        if (m_onClick != null) m_onClick(point);
    }

	private void ClickNGUI(Vector3 point)
    {
        if (m_onClickNGUI != null) m_onClickNGUI(point);

    }

    private void DragStart(Vector3 point)
    {
		if (m_onDragStart != null) m_onDragStart(point);
    }

    private void Drag(Vector3 point)
    {
		if (m_onDrag != null) m_onDrag(point);
    }

    private void DragEnd(Vector3 point)
    {
		if (m_onDragEnd != null) m_onDragEnd(point);
    }

    private void Scroll(float delta, Vector3 point)
    {
        if (m_onScroll != null) m_onScroll(delta, point);
    }

    private void DragMove(float deltaX)
    {
        // Over NGUI the horizontal move is dropped with no NGUI callback in its place.
        if (UICamera.hoveredObject != null)
        {
            if (UICamera.hoveredObject.name != "UIRoot")
            {
                return;
            }
        }
        
        if (m_onDragMove != null) m_onDragMove(deltaX);
    }

    private void OnRotateCannon()
    {
        if (m_RotateCannon != null)
        {
            m_RotateCannon();
        }
    }
    // 火箭拖动.
    private void RocketDrag(Vector3 fingerPos, float moveSpeed)
    {
        if (m_OnRocketDrag != null)
        {

            // Callbacks receive world coordinates from Camera.main, not screen pixels.
            Vector3 pos = Camera.main.ScreenToWorldPoint(fingerPos);
            m_OnRocketDrag(pos, moveSpeed);
        }
    }
    /// <summary>
    /// Destroys the whole host GameObject, not just this component.
    /// </summary>
    public void DestroyLocal()
    {
        GameObject.Destroy(this.gameObject);
    }
}
