/*
 * Holds one static read-only error-code string for non-error events.
 */
namespace Com.HP.App.HPTools
{
    public struct IHPTools_ErrorConstants
    {
        public static readonly string
           Non_Error_Event = "01";
    }//end struct IHPTools_ErrorConstants
}
