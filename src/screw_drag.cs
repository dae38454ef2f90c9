// the screwdriver's drag on s2_Battery's second pass: s2_drag's drops call driverRotateAgain for it

public class screw_drag : s2_drag
{
}
