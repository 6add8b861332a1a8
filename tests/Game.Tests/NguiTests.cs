/*
 * Builds small NGUI object trees by hand and drives them with EngineLoop frames or
 * UICamera.DispatchClick. One test has TweenElement start only the _onOpen tweens under a screen
 * while Time.timeScale is 0. The other has MainBtnItem's lock state decide whether a click reaches
 * the toggle and which background sprite shows. Each finally destroys what was built and runs one
 * frame so the deferred Destroy completes.
 */
using UnityEngine;
using Xunit;

public class NguiTests
{
    [Fact]
    public void TweenElementPlaysTheOpenTweensOfAScreenWhileTheGameIsPaused()
    {
        GameObject screen = new GameObject("Screen");
        GameObject panel = new GameObject("Panel");
        panel.transform.parent = screen.transform;
        TweenPosition open = panel.AddComponent<TweenPosition>();
        // The tween starts disabled, so any movement must come from TweenElement enabling it.
        open.enabled = false;
        open.triggerType = TweentriggerType._onOpen;
        open.to = new Vector3(100f, 0f, 0f);
        open.duration = 0.5f;
        bool finished = false;
        open.SetOnFinished(() => finished = true);
        TweenScale selected = panel.AddComponent<TweenScale>();
        selected.enabled = false;
        // Its trigger type differs from the one passed to TweenElement below, so it must stay
        // disabled.
        selected.triggerType = TweentriggerType._selected;

        // The tween must still finish within 40 frames during the pause; the finally restores the
        // global timeScale for later tests.
        Time.timeScale = 0f;
        try
        {
            new TweenElement(screen.transform, TweentriggerType._onOpen);
            EngineLoop.Frames(40);
            Assert.Equal(100f, panel.transform.localPosition.x, 3);
            Assert.True(finished);
            Assert.False(open.enabled);
            Assert.False(selected.enabled);
        }
        finally
        {
            Time.timeScale = 1f;
            Object.Destroy(screen);
            EngineLoop.Frame();
        }
    }

    [Fact]
    public void ALockedMainButtonIgnoresClicksUntilItIsUnlocked()
    {
        GameObject root = new GameObject("btn_Role");
        MainBtnItem item = root.AddComponent<MainBtnItem>();
        GameObject bg = new GameObject("bg");
        bg.transform.parent = root.transform;
        bg.AddComponent<BoxCollider>();
        bg.AddComponent<UIButton>();
        UIToggle toggle = bg.AddComponent<UIToggle>();
        item.bgSprite = bg.AddComponent<UISprite>();
        item.nameLabel = new GameObject("name").AddComponent<UILabel>();
        item.centerObj = new GameObject("center");
        item.centerObj.AddComponent<UISprite>();
        item.seleBG = new GameObject("sele");
        int changes = 0;
        // Counts onChange calls: the locked click must add none, so exactly 1 is expected after
        // the unlocked click.
        toggle.onChange.Add(new EventDelegate(() => changes++));
        try
        {
            item.SetUnlockState(false);
            UICamera.DispatchClick(bg);
            Assert.False(toggle.value);
            Assert.Equal("menu bar_Button3_Grey", item.bgSprite.spriteName);

            item.SetUnlockState(true);
            UICamera.DispatchClick(bg);
            Assert.True(toggle.value);
            Assert.Equal(1, changes);
            Assert.Equal("menu bar_Button2", item.bgSprite.spriteName);
        }
        finally
        {
            Object.Destroy(root);
            // These three were created as separate roots rather than under root, so each is
            // destroyed on its own.
            Object.Destroy(item.nameLabel.gameObject);
            Object.Destroy(item.centerObj);
            Object.Destroy(item.seleBG);
            EngineLoop.Frame();
        }
    }
}
