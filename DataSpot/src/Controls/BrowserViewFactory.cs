/*
 * Maps a view name to a newly built browser view control, bound to the given browser and named
 * after the view name. GetViewControl dispatches on the name to one private builder per view.
 * Builders that need context read it by position from props, using an element only when the array
 * is long enough and otherwise falling back to an empty string or null. Each call creates a new
 * control, so nothing is shared between calls.
 */
using System.Collections.Generic;
using DataSpot.Controls.Function;
using DataSpot.Data.Entities;

namespace DataSpot.Controls
{
    internal static class BrowserViewFactory
    {
        /// <summary>
        /// Matching is an exact, case-sensitive string comparison; for example
        /// GetViewControl(browser, "nodeTableRecord", "Orders", 42) reaches GetTableRecordView and
        /// yields TableName "Orders" and PrimaryKey "42", and any props beyond those a builder
        /// reads are ignored.
        /// </summary>
        public static BrowserViewControl GetViewControl(BrowserControl browser, string viewName, params object[] props)
        {
            switch (viewName)
            {
                case "nodeTableList":
                    return GetTableListView(browser, viewName, props);

                case "nodeTableColumns":
                    return GetTableColumnsView(browser, viewName, props);

                case "nodeTableRows":
                    return GetTableRowsView(browser, viewName, props);

                case "nodeTableRecord":
                    return GetTableRecordView(browser, viewName, props);

                case "nodeTableFindColumn":
                    return GetFindColumnView(browser, viewName, props);

                case "nodeSprocList":
                    return GetSProcListView(browser, viewName, props);

                case "nodeSprocView":
                    return GetSprocSourceView(browser, viewName, props);

                case "nodeSprocExec":
                    return GetSprocExecuteView(browser, viewName, props);

                case "nodeSprocSearch":
                    return GetSprocSearchView(browser, viewName, props);

                case "nodeFnList":
                    return GetFunctionListView(browser, viewName, props);

                case "nodeFnView":
                    return GetFunctionSourceView(browser, viewName, props);

                case "nodeFnExec":
                    return GetFunctionExecuteView(browser, viewName, props);

                case "nodeFnSearch":
                    return GetFunctionSearchView(browser, viewName, props);

                case "nodeSQL":
                    return GetSqlEditorView(browser, viewName, props);                

                case "viewWelcome":
                    return GetWelcomeView(browser, viewName, props);
                
            }

            // Any name not listed above, including a differently cased one, produces null, so
            // callers must check the result before using it.
            return null;
        }

        /// <summary>
        /// The search, list, find-column and welcome builders read nothing from props; they only
        /// set the control's name.
        /// </summary>
        private static BrowserViewControl GetFunctionSearchView(BrowserControl browser, string viewName, object[] props)
        {
            return new FunctionSearchView(browser) { Name = viewName };

        }

        private static BrowserViewControl GetFunctionExecuteView(BrowserControl browser, string viewName, object[] props)
        {
            // The first prop is the function name, converted with ToString so that a non-string
            // value is accepted; with no props the name is empty.
            var view = new Function.FunctionExecuteView(browser)
                           {
                               Name = viewName,
                               FunctionName = (props.Length > 0) ? props[0].ToString() : "",
                           };

            // ParameterList is assigned only when a second prop is given; otherwise the view keeps
            // whatever value its own constructor left.
            if (props.Length > 1)
                view.ParameterList = props[1].ToString();

            return view;

        }

        private static BrowserViewControl GetFunctionSourceView(BrowserControl browser, string viewName, object[] props)
        {
            return new Function.FunctionSourceView(browser) 
            { 
                Name = viewName,
                FunctionName = (props.Length > 0) ? props[0].ToString() : ""
            };
        }

        private static BrowserViewControl GetFunctionListView(BrowserControl browser, string viewName, object[] props)
        {

            return new Function.FunctionListView(browser) { Name = viewName };
        }

        private static BrowserViewControl GetSprocSearchView(BrowserControl browser, string viewName, object[] props)
        {
            return new SprocSearchView(browser) { Name = viewName };

        }

        private static BrowserViewControl GetSprocExecuteView(BrowserControl browser, string viewName, object[] props)
        {

            // Uses the same layout as the function execute view: props[0] is the procedure name
            // and props[1] is the optional parameter list.
            var view = new SprocExecuteView(browser)
                           {
                               Name = viewName,
                               SprocName = props.Length > 0 ? props[0].ToString() : "",
                           };

            if (props.Length > 1)
                view.ParameterList = props[1].ToString();

            return view;
        }

        private static BrowserViewControl GetSprocSourceView(BrowserControl browser, string viewName, object[] props)
        {
            return new SprocSourceView(browser) 
            { 
                Name = viewName,
                SprocName = props.Length > 0 ? props[0].ToString() : "",
            };
        }

        private static BrowserViewControl GetSProcListView(BrowserControl browser, string viewName, object[] props)
        {
            return new SProcListView(browser) { Name = viewName };
        }

        private static BrowserViewControl GetTableListView(BrowserControl browser, string viewName, object[] props)
        {
            // A first prop, when present, becomes the initial filter text for the table list.
            return new TableListView(browser) 
            { 
                Name = viewName,
                FilterText = props.Length > 0 ? props[0].ToString() : ""
            };

        }

        private static BrowserViewControl GetTableColumnsView(BrowserControl browser, string viewName, object[] props)
        {
            return new TableColumnsView(browser) 
            { 
                Name = viewName,
                TableName = props.Length > 0 ? props[0].ToString() : ""
            };
        }

        private static BrowserViewControl GetTableRowsView(BrowserControl browser, string viewName, object[] props)
        {
            // props[1] is cast directly, so it must be a List<ColumnFilter> or null, and any other
            // type throws InvalidCastException; with fewer than two props, Filters is null.
            return new TableRowsView(browser) 
            { 
                Name = viewName,
                TableName = props.Length > 0 ? props[0].ToString() : "",
                Filters = props.Length > 1 ? (List<ColumnFilter>)props[1]: null,
            };
        }

        private static BrowserViewControl GetTableRecordView(BrowserControl browser, string viewName, object[] props)
        {
            // Both values go through ToString, so a numeric key such as 42 becomes the string
            // "42", and a missing key yields an empty string rather than null.
            return new TableRecordView(browser) 
            { 
                Name = viewName ,
                TableName = (props.Length > 0) ? props[0].ToString() : "",
                PrimaryKey = (props.Length > 1) ? props[1].ToString() : ""
            };

        }

        private static BrowserViewControl GetFindColumnView(BrowserControl browser, string viewName, object[] props)
        {
            return new FindColumnView(browser) { Name = viewName };
        }

        private static BrowserViewControl GetSqlEditorView(BrowserControl browser, string viewName, object[] props) 
        {
            // With no props, only an empty string is appended to the text the constructor set.
            var view = new SqlEditorView( browser ) { Name = viewName };

            // append custom text to current sql statement
            view.SQLText += props.Length > 0 ? props[0].ToString() : "";

            return view;
        }

        private static BrowserViewControl GetWelcomeView(BrowserControl browser, string viewName, object[] props)
        {
            return new WelcomeView(browser) { Name = viewName };
        }

    }
}
