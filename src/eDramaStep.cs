/// <summary>
/// Story guide steps; each value is the step number.
/// </summary>
public enum eDramaStep
{
    Step1 = 1,
    Step2 = 2,
    Step3 = 3,
    Step4 = 4,
    Step5 = 5,
    Step6 = 6,
    Step7 = 7,
    Step12 = 12,
    Step13 = 13,
    Step14 = 14,
    Step15 = 15,
    Step16 = 16,
    Step17 = 17,
    Step18 = 18,
    Step19 = 19,
}
