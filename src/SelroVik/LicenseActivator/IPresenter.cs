/*
 * Defines what each wizard page presenter provides: its view, showing and hiding it, a finish
 * step, and ConfigureNavigationEvent to set the Previous and Next buttons.
 */
using System;
using System.Windows.Forms;

namespace SelroVik.LicenseActivator
{
    public delegate Type ButtonClickEventHandler();
    public delegate void ButtonStateChangedEventHandler(ButtonType type, params ButtonState[] states);

    public enum ButtonType
    {
        Previous,
        Next
    }

    /// <summary>
    /// Holds both enablement values and caption choices, so one event can pass several.
    /// </summary>
    public enum ButtonState
    {
        Enabled,
        Disabled,

        Previous,
        Next,
        Cancel,
        Activate,
        Finish
    }

    public interface IPresenter
    {
        void ShowView();
        void HideView();

        UserControl View { get; }

        void OnFinish();

		Type ButtonClickEventHandler();

        event ButtonStateChangedEventHandler ConfigureNavigationEvent;
    }
}
