/*
 * Presents a list of arrays as one indexable, enumerable sequence without copying them together.
 * Pages are appended whole, and the indexer and Count treat each page as exactly PageSize long,
 * mapping a flat index to a page and an offset. Enumeration walks the pages in order, flattening
 * them through a nested enumerator that holds one enumerator over the page list and another over
 * the current page.
 */
using System.Collections.Generic;
using System.Linq;

namespace BrivoTo.BaseLibrary
{
    public class PagedArray<T>: IEnumerable<T>
    {
        // Fields
        public int PageSize;
        /// <summary>
        /// Page arrays are stored by reference, so later changes to an added array show through the
        /// indexer.
        /// </summary>
        List<T[]> DataPages;

        // Constructors
        public PagedArray(int pageSize)
        {
            DataPages = new List<T[]>();
            PageSize = pageSize;
        }

        // Methods
        public void AddPage(T[] data)
        {
            DataPages.Add(data);
        }
        public T[][] GetPages()
        {
            // The returned array is new, but the page arrays inside it are the stored ones.
            return DataPages.ToArray();
        }

        // Indexer
        public T this[int index]
        {
            get
            {
                // Example with PageSize 4096: index 5000 reads page 1 at offset 904.
                return DataPages[index / PageSize][index % PageSize];
            }
            set
            {
                DataPages[index / PageSize][index % PageSize] = value;
            }
        }
        public int Count
        {
            get
            {
                // Counts every page as full, so this equals the element total only when each page
                // holds PageSize elements.
                return PageSize * DataPages.Count;
            }
        }

        // IEnumerable<T> Impl
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Both enumerators flatten the pages the same way; the non-generic one is public and
            // the generic one is an explicit implementation.
            return new PagedArrayEnumerator(this);
        }

        System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
        {
            return new PagedArrayEnumerator(this);
        }

        // PagedArrayEnumerator<T>
        private class PagedArrayEnumerator : System.Collections.Generic.IEnumerator<T>
        {
            // Fields
            private System.Collections.IEnumerator currentPageEnumerator;
            private System.Collections.IEnumerator sourceEnumerator = null;

            // Constructor
            public PagedArrayEnumerator(PagedArray<T> source)
            {
                // Enumerates the live page list, so adding a page during enumeration makes the
                // List enumerator throw on its next MoveNext.
                sourceEnumerator = source.DataPages.GetEnumerator();
            }

            // Current
            public T Current
            {
                get
                {
                    // Valid only after MoveNext has returned true; before that
                    // currentPageEnumerator is null.
                    return (T)currentPageEnumerator.Current;
                }
            }

            // Dispose()
            public void Dispose()
            {
                sourceEnumerator = null;
                currentPageEnumerator = null;
            }

            // object.Current
            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return currentPageEnumerator.Current;
                }
            }

            // MoveNext
            public bool MoveNext()
            {
                // Advances within the current page first; when there is no page yet or it is
                // exhausted, it moves to the next page and returns that page's first step.
                if (currentPageEnumerator == null || !currentPageEnumerator.MoveNext())
                {
                    if (sourceEnumerator.MoveNext())
                    {
                        currentPageEnumerator = ((System.Collections.IEnumerable)sourceEnumerator.Current).GetEnumerator();
                        return currentPageEnumerator.MoveNext();
                    }
                    else
                        return false;
                }
                else
                    return true;
            }

            // Reset
            public void Reset()
            {
                // Resets the page list and drops the current page, so MoveNext starts at the first.
                sourceEnumerator.Reset();
                currentPageEnumerator = null;
            }
        }
    }
}
