using BELNOLIO.Interfaces;
using BELNOLIO.Logging;
using BELNOLIOCommonClasses.Data.UoW;
using BELNOLIOCommonClasses.Models;
using CalvaFen.Data;

namespace CalvaFen.Helpers
{
    /// <summary>
    /// Hooks for application command-line actions; this application adds none.
    /// </summary>
    public class ApplicationCommandLines : BELNOLIOCommonClasses.Helpers.CommonApplicationCommandLines
    {
        
        public static void AddAppCommandActions()
        {
            
        }
        public class ActionType : BELNOLIOCommonClasses.Models.ActionTypes
        {
            
        }
    }
}
