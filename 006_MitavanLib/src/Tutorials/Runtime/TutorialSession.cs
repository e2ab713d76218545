/*
 * Tracks the position and lifecycle of one run through a TutorialDefinition. CurrentStepIndex
 * starts at -1, so CurrentStep is null until Start sets it to 0. Moves are allowed only while
 * IsRunning, and Complete or Cancel clear that flag while leaving the index where it was.
 */
using Mitavan.Lib.Tutorials.Models;

namespace Mitavan.Lib.Tutorials.Runtime;

public sealed class TutorialSession
{
    public required TutorialDefinition Definition { get; init; }
    public int CurrentStepIndex { get; private set; } = -1;
    public TutorialStep? CurrentStep => (CurrentStepIndex >= 0 && CurrentStepIndex < Definition.Steps.Count)
        ? Definition.Steps[CurrentStepIndex]
        : null;

    public bool IsRunning { get; private set; }
    public bool IsCompleted { get; private set; }
    public bool IsCancelled { get; private set; }

    public bool Start()
    {
        if (Definition.Steps.Count == 0)
        {
            return false;
        }

        IsRunning = true;
        IsCompleted = false;
        IsCancelled = false;
        CurrentStepIndex = 0;
        return true;
    }

    public bool MoveNext()
    {
        if (!IsRunning || CurrentStep == null)
        {
            return false;
        }

        // E.g. with 3 steps at index 2, 2 + 1 >= 3, so the session completes instead of moving.
        if (CurrentStepIndex + 1 >= Definition.Steps.Count)
        {
            Complete();
            return false;
        }

        CurrentStepIndex++;
        return true;
    }

    public bool MovePrevious()
    {
        // Index 0 cannot go back; the same check rejects the -1 of a session that was never
        // started.
        if (!IsRunning || CurrentStepIndex <= 0)
        {
            return false;
        }

        CurrentStepIndex--;
        return true;
    }

    public void Complete()
    {
        IsRunning = false;
        IsCompleted = true;
    }

    public void Cancel()
    {
        IsRunning = false;
        IsCancelled = true;
    }
}
