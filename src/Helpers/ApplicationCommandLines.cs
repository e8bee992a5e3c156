/*
 * Extends the shared command-line helper without adding behaviour: the action hook has an empty
 * body and the nested type adds no members.
 */
using BELNOLIOCommonClasses.Models;

namespace CalvaFen.Helpers
{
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
