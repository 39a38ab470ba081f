/// <summary>
/// A plain data holder with ten public fields for one tutorial step and no logic.
/// </summary>
public class TutorialBean
{
    public int Step;
    public string Type;
    public string Panel;
    public string Widgets;
    public string WaitSignal;
    public string Text;
    public float Second;
    public string SkillButtons;
    public int ResetStep;
    public int IsHideTutorUIStepOver;
}
