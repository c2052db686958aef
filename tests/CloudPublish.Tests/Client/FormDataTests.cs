/*
 * Exercises the client facade's form-data calls: familiar groups and fields, element binds per
 * site, extension fields and their data, cities under a parent, and house tenants. Rows are
 * created through the server-side managers or the facade and then read back through the facade.
 * The distinguishing value of each row is a fresh GUID, so filtered lists hold only this test's
 * rows and can be checked with Single or an exact count.
 */
using System;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using dorvara.data.sql;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class FormDataTests
    {
        private readonly EntityFacade facade = EntityFacade.getInstance();

        [Fact]
        public void FamiliarGroupsAndFieldsAndElementBinds()
        {
            FamiliarGroup group = new FamiliarGroup();
            group.Id = Guid.NewGuid().ToString();
            group.Name = "group-" + group.Id;
            // The group and the field are inserted through the managers directly; the facade is
            // used only to read them back.
            Assert.True(FamiliarGroupManager.getInstance().Insert(group));
            Familiar field = new Familiar();
            field.Id = Guid.NewGuid().ToString();
            field.Label = "phone";
            field.IsValid = 1;
            Assert.True(FamiliarManager.getInstance().Insert(field));
            Assert.Contains(facade.GetFamiliarGroupList(), g => g.Id == group.Id);
            Assert.Equal(group.Name, facade.LoadFamiliarGroupEntity(group.Id).Name);
            Assert.Contains(facade.LoadFamiliarList(), f => f.Id == field.Id);
            Assert.Equal("phone", facade.LoadFamiliarEntity(field.Id).Label);

            string site = Guid.NewGuid().ToString();
            // Two binds go onto one fresh site id, so that site's bind list must hold exactly 2.
            foreach (string name in new[] { "phone", "email" })
            {
                ElementBind bind = new ElementBind();
                bind.ElementId = "input-" + name;
                bind.BindField = name;
                bind.SiteId = site;
                Assert.True(facade.SubmitElementBindEntity(bind).success);
            }
            Assert.Equal(2, facade.LoadElementBindList(site).Count);
            // DeleteBindByName matches on the bind field name "phone", not on the element id,
            // which leaves only the "input-email" bind.
            Assert.True(facade.DeleteBindByName(site, "phone").success);
            ElementBind left = facade.LoadElementBindList(site).Single();
            Assert.Equal("input-email", left.ElementId);
            Assert.True(facade.DeleteBindEntity(left.Id).success);
            Assert.Empty(facade.LoadElementBindList(site));
        }

        [Fact]
        public void ExtFieldsAndExtensionData()
        {
            ExtField field = new ExtField();
            field.Name = "color";
            field.Value = "red";
            field.UserId = Guid.NewGuid().ToString();
            field.ObjectId = Guid.NewGuid().ToString();
            Assert.True(facade.AddExtField(field).success);
            // AddExtField returns no id, so the new row's id is recovered by listing on its fresh
            // ObjectId and UserId.
            field.Id = facade.LoadExtFieldList(field.ObjectId, field.UserId).Single().Id;
            field.Name = "colour";
            field.Value = "blue";
            Assert.True(facade.EditExtField(field).success);
            ExtField edited = facade.LoadExtFieldEntity(field.Id);
            // The edit does not change UserId, so UserId must survive it unchanged.
            Assert.Equal(new[] { "colour", "blue", field.UserId }, new[] { edited.Name, edited.Value, edited.UserId });

            ExtensionData data = new ExtensionData();
            data.FieldId = field.Id;
            data.ObjectId = field.ObjectId;
            data.Value = "navy";
            Assert.True(facade.AddExtension(data).success);
            // Filtering by FieldId picks this row out of the unfiltered lists.
            Assert.Equal("navy", facade.LoadExtensionList().Single(d => d.FieldId == field.Id).Value);
            Assert.Equal("navy", facade.LoadExtensionDataList("").Single(d => d.FieldId == field.Id).Value);
            // The same ExtensionData object is added again under a new ObjectId, so filtering by
            // that ObjectId must find only the second row.
            data.ObjectId = Guid.NewGuid().ToString();
            Assert.True(facade.AddExtension(data).success);
            Assert.Equal(data.ObjectId, facade.LoadExtensionDataList(data.ObjectId).Single().ObjectId);

            Assert.True(facade.DeleteExtField(field.Id).success);
            // After DeleteExtField, the manager's Load returns null for the id.
            Assert.Null(ExtFieldManager.getInstance().Load(field.Id));
        }

        [Fact]
        public void CitiesByParentWithCodeEditedAndHouseTenantsAddedSavedAndLoaded()
        {
            City parent = NewCity(0);
            City child = NewCity(parent.Id);
            // The child was created with the parent's stored id, so it is the only city under that
            // parent; the parent id is passed as a string.
            Assert.Equal(child.Id, facade.LoadCityListByParent(parent.Id.ToString()).Single().Id);
            Assert.True(facade.EditCityCode(child.Id.ToString(), "0571").success);
            // Code is compared as a string, so the leading zero must be kept.
            Assert.Equal("0571", CityManager.getInstance().Load(child.Id.ToString()).Code);

            HouseTenant house = new HouseTenant();
            house.Address = Guid.NewGuid().ToString();
            house.RoomCount = 3;
            Assert.True(facade.AddHouseTenantEntity(house).success);
            QueryBuilder at = new QueryBuilder();
            at.AddQuery("House_Address", house.Address);
            // Adding returns no id, so the row is looked up through the House_Address column by
            // its unique address.
            house.Id = HouseTenantManager.getInstance().GetList(at).Single().Id;
            house.Floor = "5";
            house.Area = 88.5m;
            Assert.True(facade.SaveHouseTenantEntity(house).success);
            HouseTenant saved = facade.LoadHouseTenantEntity(house.Id);
            // RoomCount was set at add time and must survive the save that sets Floor and the
            // decimal Area.
            Assert.Equal(new object[] { house.Address, 3, "5", 88.5m }, new object[] { saved.Address, saved.RoomCount, saved.Floor, saved.Area });
        }

        /// <summary>
        /// Inserts a city under the given parent id and reloads it by its unique name through the
        /// c_name column. The code never sets Id, and the caller needs the stored one.
        /// </summary>
        private static City NewCity(int parent)
        {
            City city = new City();
            city.Parent = parent;
            city.Name = Guid.NewGuid().ToString();
            Assert.True(CityManager.getInstance().Insert(city));
            return CityManager.getInstance().Load("c_name", city.Name);
        }
    }
}
