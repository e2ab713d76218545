/*
 * Enums for a tutorial step's action type, none or a target click, and for its placement.
 */
namespace Mitavan.Lib.Tutorials.Models
{
    public enum TutorialActionType
    {
        None = 0,
        ClickTarget = 1
    }

    public enum TutorialStepPlacement
    {
        Auto = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4
    }
}
