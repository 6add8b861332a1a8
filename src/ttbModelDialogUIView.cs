/*
 * Shows a yes/no dialog through a static entry point. Awake stores the scene instance in
 * ms_Instance, so Show throws NullReferenceException until that has run. Show sets the text and
 * callbacks and opens the dialog view. Each button closes the view before invoking its callback,
 * so a callback that calls Show again opens a dialog this click does not close.
 */
using System;
using UnityEngine;

public class ttbModelDialogUIView : MonoBehaviour
{
    private static ttbModelDialogUIView ms_Instance;

    public UILabel contecntLabel;
    /// <summary>
    /// Callbacks stay set after use until the next Show replaces them.
    /// </summary>
    private Action m_OnYesButtonClick;
    private Action m_OnNoButtonClick;

    public static void Show(string content, Action onYesButtonClick, Action onNoButtonClick)
    {
        ms_Instance.contecntLabel.text = content;
        ms_Instance.m_OnYesButtonClick = onYesButtonClick;
        ms_Instance.m_OnNoButtonClick = onNoButtonClick;
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("ModelDialogUIViewModule");
    }

    public void OnYesButtonClick()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("ModelDialogUIViewModule");

        if (m_OnYesButtonClick != null)
        {
            m_OnYesButtonClick();
        }
    }

    public void OnNoButtonClick()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("ModelDialogUIViewModule");

        if (m_OnNoButtonClick != null)
        {
            m_OnNoButtonClick();
        }
    }

    private void Awake()
    {
        ms_Instance = this;
    }
}
