/*
 * Runs real physics: a Rigidbody ball named Ball drops from y = 3 through a trigger box at the
 * origin. The box's TriggerElement answers only that name and raises eBallJumpRight. The collected
 * payloads must be a single entry, the ball's own collider.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
    [Fact]
    public void ABallFallingThroughATriggerElementRaisesItsEventOnce()
    {
        // A trigger zone of the game's TriggerElement, answering only the object named Ball.
        var zone = new GameObject("Zone");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        var element = zone.AddComponent<TriggerElement>();
        element.triggerMode = RSTriggerMode.OnlyName;
        element.NameLimit = "Ball";
        element.eventID = EventNameList.eBallJumpRight;

        // The ball drops onto it under gravity and falls through.
        var ball = new GameObject("Ball");
        ball.transform.position = new Vector3(0f, 3f, 0f);
        var ballCollider = ball.AddComponent<BoxCollider>();
        ball.AddComponent<Rigidbody>();

        var raised = new List<object>();
        EventDispatcher.EventHandler handler = data => raised.Add(data);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.eBallJumpRight, handler);
        try
        {
            EngineLoop.Frames(120);
            // With default unit box colliders the zone spans y -0.5 to 0.5, so a y below -2 shows
            // the ball fell clear through it.
            Assert.True(ball.transform.position.y < -2f);
            Assert.Same(ballCollider, Assert.Single(raised));
        }
        finally
        {
            // EventDispatcher.Instance is shared, so the handler is removed even when an assert
            // fails.
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.eBallJumpRight, handler);
            Object.DestroyImmediate(zone);
            Object.DestroyImmediate(ball);
        }
    }
}
