/*
 * Checks the DAL's configuration lookup, sequence numbering, and company and user settings on a
 * plain CompanyDatabase fixture. Each test inserts the rows it needs through Execute. The fixture
 * is shared by the class, so those rows stay in place for the other tests. The sequence test
 * compares numbers produced through several manager instances on the same database.
 */
using System;
using BxDALforADONET;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using BxPPSLocalization;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>Configuration values, sequence numbers and company/user settings, on a company database.</summary>
    public class DALSettingsTests : IClassFixture<CompanyDatabase>
    {
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALSettingsTests(CompanyDatabase db)
        {
            myDb = db;
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        [Fact]
        public void ConfigurationValueIsReadByKey()
        {
            // Inserted directly into Configuration so the lookup has a known key.
            myDb.Execute("INSERT INTO Configuration (Code, Value) VALUES ('ECCFL', 'U_BXPPin')");

            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                Assert.Equal("U_BXPPin", myDal.GetBXConfigValue(tx, "ECCFL"));
                // A missing key gives null, not an exception.
                Assert.Null(myDal.GetBXConfigValue(tx, "NOTTHERE"));
            }
        }

        [Fact]
        public void SequenceNumbersIncreaseAlsoAfterANewManager()
        {
            // A manager that has not called InitializeSequenceService throws with this localized
            // message, so initialization must come first.
            Assert.Equal(L.SequenceServiceNotInitializedCallInitializeSequenceServiceFirst,
                Assert.Throws<Exception>(() => new BxPPS_DALModulesManager(myDb.Params).GetSequenceService()).Message);
            BxPPS_DALModulesManager own = new BxPPS_DALModulesManagerImpl(myDb.Params);
            own.InitializeSequenceService();
            // Sequences are eight-digit, zero-padded strings: 7 becomes "00000007".
            Assert.Equal("00000007", own.LongToSequence(7));

            BxPPS_DALModulesManager manager = BxPPS_DALModulesManager.Get(myDb.Params);
            manager.InitializeSequenceService();
            string first = manager.GetSequenceService().GetNextNumber();
            string second = manager.GetSequenceService().GetNextNumber();
            // A freshly constructed manager, once initialized, continues above the numbers already
            // handed out.
            BxPPS_DALModulesManager restarted = new BxPPS_DALModulesManager(myDb.Params);
            restarted.InitializeSequenceService();
            string third = restarted.GetSequenceService().GetNextNumber();

            Assert.True(manager.SequenceToLong(first) < manager.SequenceToLong(second));
            Assert.True(manager.SequenceToLong(second) < manager.SequenceToLong(third));
            string code = first;
            // IncrementSequence returns the next code and also writes it back through ref.
            Assert.Equal(second, manager.IncrementSequence(ref code));
            Assert.Equal(second, code);
            // The step overload adds 5 to the numeric value.
            Assert.Equal(manager.SequenceToLong(first) + 5, manager.SequenceToLong(manager.IncrementSequence(ref first, 5)));
            Assert.Equal(third, manager.LongToSequence(manager.SequenceToLong(third)));
            // Negative values survive the round trip through the string form.
            Assert.Equal(-1L, manager.SequenceToLong(manager.LongToSequence(-1L)));
        }

        [Fact]
        public void CompanyAndUserSettingsAreRead()
        {
            // 'Y' flags read as true, and user 1's warehouse comes from group G1's OUDG row. User
            // 2 has a NULL group, so it has no default warehouse.
            myDb.Execute("INSERT INTO OADM (ConsumeFCT, ConsumeMtd, DaysBack, DaysFwrd, ContInvnt, DfltWhs, HldCode) VALUES ('Y', 'B', 3, 5, 'Y', '01', 'HU2026');"
                + "INSERT INTO OUSR (USERID, DfltsGroup) VALUES (1, 'G1');"
                + "INSERT INTO OUSR (USERID, DfltsGroup) VALUES (2, NULL);"
                + "INSERT INTO OUDG (Code, Warehouse) VALUES ('G1', '02');");

            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                BxPPSDataSet.CompanyInventoryPlanningSettingsRow settings = myDal.CompanyGetInventoryPlanningSettings(tx);
                Assert.True(settings.ConsumeForecastTrans);
                // Consume method 'B' is mapped through VVConsumeMethod.ToEnum.
                Assert.Equal(BxPPSDataSet.VVConsumeMethod.ToEnum("B"), settings.ConsumeMethodTrans);
                Assert.Equal(3, settings.DaysBackwardTrans);
                Assert.Equal(5, settings.DaysForwardTrans);
                Assert.True(myDal.CompanyGetUsePerpetualInventory(tx));
                Assert.Equal("01", myDal.CompanyGetDefaultWarehouse(tx));
                Assert.Equal("HU2026", myDal.CompanyGetHolidayCode(tx));
                Assert.Equal("02", myDal.UserGetDefaultWarehouse(tx, 1));
                // A user without a defaults group gives null.
                Assert.Null(myDal.UserGetDefaultWarehouse(tx, 2));
            }
        }
    }
}
