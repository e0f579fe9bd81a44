/*
 * Results of checking an update: NO_PROBLEM at zero, else a reason such as wrong target, a NEEDS_
 * requirement, minimum firmware or downgrade.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    public enum eUpdateProblem
    {
        NO_PROBLEM,
        INVALID_FILE,
        WRONG_TARGET_U2,
        WRONG_TARGET_U2_DORRAVEX,
        WRONG_TARGET_U3,
        WRONG_TARGET_U3_ETH,
        WRONG_TARGET_UNKNOWN,
        NEEDS_FL1,
        NEEDS_FL2,
        NEEDS_MTC,
        WRONG_MINFIRMWARE,
        NO_DOWNGRADE
    }
}
