/// <summary>
/// Named points of GuideDramaMgr.GuideDramaStep. The story's own steps end with eDramaStep.Step19;
/// GuideConfirmRename is the step after them, so every story step lies before it.
/// </summary>
public enum GuideDramaStep
{
    GuideConfirmRename = 20,
}
