using System.Collections.Generic;
using System;

namespace DataSpot.Util
{
    //this class stores items in a navigable fashion akin to a web browser
    public class NavigableList<T>
    {
        /*the following two rules exist for the navigablemethod:
        1. when the new item is added,, the nav dialog automatically selects the newly added item
        (i.e. the backwards dialog, if it exists, will show the current item).
        2. when navigating back and forward, the forward option always exists, 
        unless the user branched a fork. if the user forked, then old forks are removed.*/

        int curIndex = -1;
        List<T> list = new List<T>();
        /// <summary>
        /// When not at the end, the new item replaces the forward branch. With [a,b,c] at index 0,
        /// adding d gives [a,d] at index 1.
        /// </summary>
        public void Add(T item)
        {
            if (curIndex == list.Count - 1)
            {   //curIndex is correctly placed at the end at the end of the list, so normally add an item and increment curIndex
                list.Add(item);
                curIndex++;
            }
            else
            {   //case the current item is not at the end of the list, so the user has back and forward options
                //in this case, behavior should be that the user has navigated to the item at curIndex + 1
                curIndex++;
                //remove all items after curIndex from the list.
                RemoveAfterIndex(curIndex);
                //add the new item
                list.Add(item);
            }
        }
        //removes all items from the list
        public void RemoveAll()
        {
            // Starting at 0 removes every item, so each disposable item is disposed.
            RemoveAfterIndex(0);
            curIndex = -1;
        }
        /// <summary>
        /// Removes indices from curIndex to the end, working from the end so the indices stay
        /// valid. Removed items that are IDisposable get disposed, so callers must not keep using
        /// them.
        /// </summary>
        private void RemoveAfterIndex(int curIndex)
        {
            for (int i = list.Count - 1; i >= curIndex; i--)
            {
                T cur = list[i];
                list.RemoveAt(i);
                if (cur is IDisposable)
                    ((IDisposable)cur).Dispose();
            }
        }
        /// <summary>
        /// Throws on an empty list, because curIndex is -1.
        /// </summary>
        public T Current
        {
            get
            {
                return list[curIndex];
            }
        }
        public T Back()
        {
            // At the first item this stays at 0, and on an empty list it still throws.
            curIndex = HasPrevious ? --curIndex : 0;
            return list[curIndex];
        }
        public T Forward()
        {
            curIndex = HasNext ? ++curIndex : curIndex;
            return list[curIndex];
        }
        public bool HasPrevious
        {
            get
            {
                return curIndex > 0;
            }
        }
        public bool HasNext
        {
            get
            {
                // On an empty list curIndex equals Count - 1 (-1), so this is false.
                return curIndex != list.Count - 1;
            }
        }
    }
}
