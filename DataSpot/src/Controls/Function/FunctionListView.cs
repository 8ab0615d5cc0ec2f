/*
 * Reuses SProcListView for functions by overriding the routine lookup, the source and execute
 * navigation targets and the count suffix.
 */
using System.Collections.Generic;
using DataSpot.Data.Entities;

namespace DataSpot.Controls.Function
{
    /// <summary>
    /// The stored procedure list over scalar functions.
    /// </summary>
    public class FunctionListView : SProcListView
    {
        /// <summary>
        /// This matches the Name of the Functions node in the browser tree.
        /// </summary>
        public new const string ViewName = "nodeFnList";

        public FunctionListView(BrowserControl parent)
            : base(parent)
        {
        }

        public override string Title
        {
            get { return "Function List"; }
        }

        /// <summary>
        /// The filter text and the starts-with flag reach GetFunctions unchanged.
        /// </summary>
        protected override List<Routine> GetRoutines(string filter, bool startsWith)
        {
            return Connection.SchemaProxy.GetFunctions(filter, startsWith);
        }

        protected override void NavigateToSource(string name)
        {
            Browser.NavigateToFunctionSource(name);
        }

        /// <summary>
        /// Opens the function execute view instead of the stored procedure one.
        /// </summary>
        protected override void NavigateToExecute(string name)
        {
            Browser.NavigateToFunctionExecute(name);
        }

        protected override string CountSuffix
        {
            get { return " functions"; }
        }
    }
}
