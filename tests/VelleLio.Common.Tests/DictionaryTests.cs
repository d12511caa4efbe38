/*
 * Loads the currency, country, domain and team lists from single-table rows. It also checks that
 * calling LoadDataTable on an existing list discards the old entries instead of merging them.
 */
using System.Linq;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class DictionaryTests
    {
        [Fact]
        public void SystemDictionariesLoadFromTables()
        {
            var currencies = new SystemCurrencyCollection(Add(Table("CURRID", 1L, "CURRSHORT", "EUR"), "CURRID", 2L, "CURRSHORT", "USD"));
            Assert.Equal("USD", currencies.GetAbbreviation(2));
            // An id with no entry gives an empty abbreviation rather than null or an exception.
            Assert.Equal("", currencies.GetAbbreviation(3));

            Assert.Equal("Germany", new SystemCountryCollection(Table("COUNTRYID", 1L, "COUNTRYNAME", "Germany")).Single().Name);
            Assert.Equal("Medicine", new SystemDomainCollection(Table("DOMAIN", 1L, "DOMAINNAME", "Medicine")).Single().Name);
            Assert.Equal("Web", new TeamCollection(Table("TEAMID", 1L, "TEAMDESC", "Web")).Single().Description);
        }

        [Fact]
        public void ReloadingADictionaryReplacesItsEntries()
        {
            var teams = new TeamCollection(Table("TEAMID", 1L, "TEAMDESC", "Web"));
            teams.LoadDataTable(Table("TEAMID", 2L, "TEAMDESC", "Print"));
            Assert.Equal(2L, teams.Single().Id);

            var countries = new SystemCountryCollection(Table("COUNTRYID", 1L, "COUNTRYNAME", "Germany"));
            countries.LoadDataTable(Table("COUNTRYID", 2L, "COUNTRYNAME", "Austria"));
            Assert.Equal(2L, countries.Single().Id);

            var currencies = new SystemCurrencyCollection(Table("CURRID", 1L, "CURRSHORT", "EUR"));
            currencies.LoadDataTable(Table("CURRID", 2L, "CURRSHORT", "USD"));
            // After the reload, id 1 is no longer known, so its abbreviation falls back to the
            // empty string.
            Assert.Equal("", currencies.GetAbbreviation(1));
        }
    }
}
