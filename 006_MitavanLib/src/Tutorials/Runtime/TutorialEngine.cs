/*
 * Runs one TutorialSession at a time and turns its state changes into events for a host UI. Start
 * builds a fresh session and installs it only if it actually started. Next,
 * CompleteRequiredAction, Previous and Cancel forward to that session and raise StepChanged,
 * Completed or Cancelled depending on the outcome. Next and CompleteRequiredAction split steps by
 * RequiresAction, so any given step can be advanced by only one of them.
 */
using Mitavan.Lib.Tutorials.Models;

namespace Mitavan.Lib.Tutorials.Runtime;

public sealed class TutorialEngine
{
    public event EventHandler<TutorialStepChangedEventArgs>? StepChanged;
    public event EventHandler? Completed;
    public event EventHandler? Cancelled;

    /// <summary>
    /// Keeps the last started session after completion or cancellation; only a successful Start
    /// replaces it.
    /// </summary>
    public TutorialSession? Session { get; private set; }

    /// <summary>
    /// Returns false for a definition with no steps, leaving any existing Session and its state
    /// untouched.
    /// </summary>
    public bool Start(TutorialDefinition definition)
    {
        if (definition is null) throw new ArgumentNullException(nameof(definition));

        var candidate = new TutorialSession
        {
            Definition = definition
        };

        if (!candidate.Start())
        {
            return false;
        }

        Session = candidate;
        RaiseStepChanged();
        return true;
    }

    /// <summary>User pressed Next: blocked for steps that wait on <see cref="CompleteRequiredAction"/>.</summary>
    public void Next()
    {
        if (Session?.CurrentStep == null || Session.CurrentStep.RequiresAction)
        {
            return;
        }

        TryAdvanceAfterMove();
    }

    /// <summary>Host completed the step's <see cref="TutorialStep.ActionType"/> (e.g. tutorial button click).</summary>
    public void CompleteRequiredAction()
    {
        if (Session?.CurrentStep == null || !Session.CurrentStep.RequiresAction)
        {
            return;
        }

        TryAdvanceAfterMove();
    }

    private void TryAdvanceAfterMove()
    {
        if (Session == null)
        {
            return;
        }

        if (Session.MoveNext())
        {
            RaiseStepChanged();
            return;
        }

        // On the last step MoveNext marks the session completed and returns false, which is what
        // raises Completed here; e.g. with 3 steps, advancing from index 2 completes the tutorial
        // instead of moving.
        if (Session.IsCompleted)
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Nothing is raised when already on the first step or when the session is no longer running.
    /// </summary>
    public void Previous()
    {
        if (Session == null)
        {
            return;
        }

        if (Session.MovePrevious())
        {
            RaiseStepChanged();
        }
    }

    public void Cancel()
    {
        if (Session == null)
        {
            return;
        }

        Session.Cancel();
        // Raised whenever a session exists, even one that had already completed or been cancelled.
        Cancelled?.Invoke(this, EventArgs.Empty);
    }

    private void RaiseStepChanged()
    {
        if (Session?.CurrentStep == null)
        {
            return;
        }

        // Index is zero-based and Total is the step count; the callout displays Index + 1.
        StepChanged?.Invoke(
            this,
            new TutorialStepChangedEventArgs(Session.CurrentStep, Session.CurrentStepIndex, Session.Definition.Steps.Count));
    }
}

public sealed class TutorialStepChangedEventArgs : EventArgs
{
    public TutorialStepChangedEventArgs(TutorialStep step, int index, int total)
    {
        Step = step;
        Index = index;
        Total = total;
    }

    public TutorialStep Step { get; }
    public int Index { get; }
    public int Total { get; }
}
