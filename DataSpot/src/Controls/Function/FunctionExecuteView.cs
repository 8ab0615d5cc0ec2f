/*
 * Reuses SprocExecuteView's form and run flow for functions. Its overrides route the parameter
 * lookup and the execution to the function calls on SchemaProxy. FunctionName aliases SprocName,
 * so the inherited RefreshView and Execute button work on the function.
 */
using System.Collections.Generic;
using System.Data;
using DataSpot.Data.Entities;

namespace DataSpot.Controls.Function
{
    /// <summary>
    /// Lists the parameters of one function and runs it with the parameter list typed in.
    /// </summary>
    public class FunctionExecuteView : SprocExecuteView
    {
        /// <summary>
        /// The new constant hides the inherited one, while SprocExecuteView.ViewName still names
        /// the stored procedure view.
        /// </summary>
        public new const string ViewName = "nodeFnExec";

        public FunctionExecuteView(BrowserControl parent)
            : base(parent)
        {
        }

        public string FunctionName
        {
            get { return SprocName; }
            set { SprocName = value; }
        }

        public override string Title
        {
            get { return "Execute Function: " + FunctionName; }
        }

        /// <summary>
        /// Called by the inherited RefreshView to fill the parameter grid.
        /// </summary>
        protected override List<RoutineParameter> GetParameters(string name)
        {
            return Connection.SchemaProxy.GetFunctionParameters(name);
        }

        protected override DataSet Execute(string name, string paramList)
        {
            return Connection.SchemaProxy.ExecuteFunction(name, paramList);
        }
    }
}
