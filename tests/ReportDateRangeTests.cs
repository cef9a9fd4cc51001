/*
 * Tests ReportDateRange: a start-before-end pair is valid and keeps both dates, and a reversed
 * pair is not.
 */
using System;
using Xunit;

using qbOnlineApiNamespace;

namespace qbOnlineApi.Tests
{
    public class ReportDateRangeTests
    {
        [Fact]
        public void ValidRangeKeepsItsDates()
        {
            ReportDateRange range = new ReportDateRange(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31));

            Assert.True(range.IsRangeValid);
            Assert.Equal(new DateTime(2020, 1, 1), range.DateStarting);
            Assert.Equal(new DateTime(2020, 12, 31), range.DateEnding);
            // ToString formats both dates with the given pattern inside brackets, as "[start
            // ,end]".
            Assert.Equal("[2020-01-01 ,2020-12-31]", range.ToString("yyyy-MM-dd"));
        }

        [Fact]
        public void ReversedRangeIsNotValid()
        {
            ReportDateRange range = new ReportDateRange(new DateTime(2020, 12, 31), new DateTime(2020, 1, 1));

            Assert.False(range.IsRangeValid);
            // A reversed range's text ends with the validity flag, here False.
            Assert.EndsWith("False", range.ToString("yyyy-MM-dd"));
        }
    }
}
