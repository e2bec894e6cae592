/*
 * Base for wizard pages: each Presenter<T> owns one view of type T, created in its field
 * initialiser, and the form drives it through IPresenter. Derived pages choose the page Next opens
 * with SetNextWindow and change the form's buttons with ConfigureNavigation.
 */
using System;
using System.Windows.Forms;


namespace SelroVik.LicenseActivator
{
    // To report navigation issue
    [Serializable]
    public class InvalidInputException : ApplicationException
    {
        public InvalidInputException(string message)
            : base(message)
        {
        }
    }

    // Abstract Presenter class
    public abstract class Presenter<T> : IPresenter where T : UserControl, new()
    {
        // Navigation configuration event
        public event ButtonStateChangedEventHandler ConfigureNavigationEvent;

        // View Part
        protected T concreteView = new T();

        // Next view to be presented
        Type nextPresenterType;

        // Constructor
        public Presenter()
        {
            // All views start hidden, so only ShowView reveals a page.
            View.Hide();
        }

        public virtual void OnFinish()
        {
        }

        // View Property
        public UserControl View
        {
            get { return concreteView; }
        }

        // Show the view
        public virtual void ShowView()
        {
            View.Show();
        }

        // Hide the view
        public virtual void HideView()
        {
            View.Hide();
        }

        // Click Event Handler to advance to next page
        public virtual Type ButtonClickEventHandler()
        {
            // Stays null until a derived page calls SetNextWindow, which keeps the form on this
            // page.
            return (nextPresenterType);
        }

        // Set Next Presenter
        protected void SetNextWindow<U>() where U : IPresenter
        {
            nextPresenterType = typeof(U);
        }

        // Configure Navigation Buttons
        protected void ConfigureNavigation(ButtonType type, params ButtonState[] states)
        {
            if (ConfigureNavigationEvent != null)
                ConfigureNavigationEvent(type, states);
        }

        // For each control in the concreteView window we execute the specified statement
        protected void ForEachControl<U>(Action<U> action) where U : class
        {
            // Visits top-level controls and the direct children of group boxes only. A GroupBox
            // that is itself a U gets the action, but its children are not searched.
            foreach (Control c in concreteView.Controls)
            {
                if (c is U)
                {
                    action(c as U);
                }
                else if (c is GroupBox)
                {
                    foreach (Control child in (c as GroupBox).Controls)
                    {
                        if (child is U)
                        {
                            action(child as U);
                        }
                    }
                }
            }
        }
    }
}
