/*
 * Keeps an ArrayList of PerformanceStatistic records that only this assembly can add to or clear.
 * Outside code can read the count and enumerate the records. The nested enumerator walks the list
 * by index, so foreach yields typed records without a cast. Each PerformanceStatistic is a
 * read-only holder for a name, a value, a sample count, a mean, a minimum and a maximum, all fixed
 * by its constructor.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace OpenNETCF.Desktop.Communication
{
	internal class PerformanceStatistics : IEnumerable
	{
		ArrayList items;

		internal PerformanceStatistics()
		{
			this.items = new ArrayList();
		}

		internal void Add(PerformanceStatistic stat)
		{
			this.items.Add(stat);
		}

		internal void Clear()
		{
			this.items.Clear();
		}

        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

		/// <summary>
		/// foreach binds to this typed enumerator. The explicit IEnumerable version below returns
		/// the same object to non-generic callers.
		/// </summary>
		public StatisticEnumerator GetEnumerator()
		{
			return new StatisticEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public class StatisticEnumerator :IEnumerator
		{
			/// <summary>
			/// The index starts at -1, before the first item. MoveNext increments and then
			/// compares, so with two items it returns true at 0 and 1 and false at 2.
			/// </summary>
			int index =	-1;
            PerformanceStatistics m_stats;

			internal StatisticEnumerator(PerformanceStatistics stats)
			{
				this.m_stats = stats;
				this.index = -1;
			}

			public void Reset()
			{
				// reset to one less than the first element
				this.index = -1;
			}

			public bool MoveNext()
			{
				this.index++;
				return (this.index < m_stats.items.Count);
			}

			/// <summary>
			/// Reads the list live by index. Before the first MoveNext, or after MoveNext returns
			/// false, the ArrayList indexer throws ArgumentOutOfRangeException.
			/// </summary>
			public PerformanceStatistic Current
			{
				get
				{
					return (PerformanceStatistic)m_stats.items[this.index];
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}
		}
	}

	internal class PerformanceStatistic
	{
        string m_name;
        int m_value;
        int m_sampleCount;
        int m_mean;
        int m_min;
        int m_max;
		
        internal PerformanceStatistic(
            string name, 
            int val, 
            int sampleCount, 
            int mean, 
            int min, 
            int max)
		{
			this.m_name = name;
			this.m_value = val;
            this.m_sampleCount = sampleCount;
            this.m_mean = mean;
            this.m_min = min;
            this.m_max = max;
		}

        public string Name
        {
            get { return this.m_name; }
        }

        public int Value
        {
            get { return this.m_value; }
        }

        public int SampleCount
        {
            get { return this.m_sampleCount; }
        }

        public int Mean
        {
            get { return this.m_mean; }
        }

        public int Min
        {
            get { return this.m_min; }
        }

        public int Max
        {
            get { return this.m_max; }
        }
    }
}
