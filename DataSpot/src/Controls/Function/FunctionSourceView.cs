/*
 * Reuses SprocSourceView for functions. GetDefinition reads a function's definition, and
 * FunctionName aliases SprocName, so the title and the base view use one name.
 */
namespace DataSpot.Controls.Function
{
    /// <summary>
    /// Shows the definition of one function, read only.
    /// </summary>
    public class FunctionSourceView : SprocSourceView
    {
        public new const string ViewName = "nodeFnView";

        public FunctionSourceView(BrowserControl parent)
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
            get { return "Function: " + FunctionName; }
        }

        protected override string GetDefinition(string name)
        {
            return Connection.SchemaProxy.GetFunctionDefinition(name);
        }
    }
}
