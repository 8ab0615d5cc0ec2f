/*
 * Reuses SprocSearchView for functions by overriding the definition search, the source navigation
 * target and the count suffix.
 */
using System.Collections.Generic;
using DataSpot.Data.Entities;

namespace DataSpot.Controls.Function
{
    /// <summary>
    /// Lists the functions whose definition contains the search text.
    /// </summary>
    public class FunctionSearchView : SprocSearchView
    {
        /// <summary>
        /// This matches the Name of the Search node under Functions in the browser tree.
        /// </summary>
        public new const string ViewName = "nodeFnSearch";

        public FunctionSearchView(BrowserControl parent)
            : base(parent)
        {
        }

        public override string Title
        {
            get { return "Function Search"; }
        }

        /// <summary>
        /// The search text reaches SearchFunctions unchanged.
        /// </summary>
        protected override List<Routine> SearchRoutines(string search)
        {
            return Connection.SchemaProxy.SearchFunctions(search);
        }

        protected override void NavigateToSource(string name)
        {
            Browser.NavigateToFunctionSource(name);
        }

        protected override string CountSuffix
        {
            get { return " functions"; }
        }
    }
}
