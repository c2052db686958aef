/*
 * Drives the form-data pages through the shared server: familiar groups and fields, element binds,
 * ext fields and extension data, cities and house tenants. Some rows are inserted with the
 * managers and read over HTTP; others are added over HTTP and read back over HTTP or with the
 * managers. List replies are deserialized with Json.NET into the model list types, and single rows
 * into model types. Add, edit, save and remove replies are parsed with JsonReturn.parse, and only
 * success is checked. Filters use fresh Guids, so rows from other tests or earlier runs don't
 * match.
 */
using System;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using dorvara.data.sql;
using Newtonsoft.Json;
using Xunit;

namespace CloudPublish.Tests.Http
{
    [Collection("server")]
    public class FormDataPageTests
    {
        private const string Pages = "adminext/ServerPage/";
        private readonly ServerFixture server;

        public FormDataPageTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void FamiliarGroupsFieldsAndElementBinds()
        {
            FamiliarGroup group = new FamiliarGroup();
            group.Id = Guid.NewGuid().ToString();
            group.Name = "group-" + group.Id;
            Assert.True(FamiliarGroupManager.getInstance().Insert(group));
            Familiar field = new Familiar();
            field.Id = Guid.NewGuid().ToString();
            field.GroupId = group.Id;
            field.Label = "phone";
            field.IsValid = 1;
            Assert.True(FamiliarManager.getInstance().Insert(field));

            // clientList for groups takes no filter, so the check looks for the new id with
            // Contains rather than counting.
            Assert.Contains(JsonConvert.DeserializeObject<FamiliarGroupList>(server.Get(Pages + "FamiliarGroupServer.aspx", "mode=clientList")), g => g.Id == group.Id);
            Assert.Equal(group.Name, JsonConvert.DeserializeObject<FamiliarGroup>(server.Get(Pages + "FamiliarGroupServer.aspx", "mode=load&id=" + group.Id)).Name);
            Assert.Contains(JsonConvert.DeserializeObject<FamiliarList>(server.Get(Pages + "FamiliarServer.aspx", "mode=clientList")), f => f.Id == field.Id);
            // groupList filters by groupid, so exactly one field must come back for the new group.
            Assert.Equal(field.Id, JsonConvert.DeserializeObject<FamiliarList>(server.Get(Pages + "FamiliarServer.aspx", "mode=groupList&groupid=" + group.Id)).Single().Id);
            Assert.Equal("phone", JsonConvert.DeserializeObject<Familiar>(server.Get(Pages + "FamiliarServer.aspx", "mode=load&Id=" + field.Id)).Label);

            string site = Guid.NewGuid().ToString();
            // Two binds share one fresh site id. Removal names the site and a BindField, so
            // removing phone must leave only the bind whose ElementId is mail.
            Assert.True(JsonReturn.parse(server.Get(Pages + "ElementBindServer.aspx", "mode=add&ElementId=tel&TagName=input&BindField=phone&SiteId=" + site)).success);
            Assert.True(JsonReturn.parse(server.Get(Pages + "ElementBindServer.aspx", "mode=add&ElementId=mail&TagName=input&BindField=email&SiteId=" + site)).success);
            Assert.Equal(2, ElementBinds(site).Count);
            Assert.True(JsonReturn.parse(server.Get(Pages + "ElementBindServer.aspx", "mode=remove&siteid=" + site + "&name=phone")).success);
            Assert.Equal("mail", ElementBinds(site).Single().ElementId);
        }

        /// <summary>
        /// Lists the element binds of one site, as the clientList page returns them.
        /// </summary>
        private ElementBindList ElementBinds(string site)
        {
            return JsonConvert.DeserializeObject<ElementBindList>(server.Get(Pages + "ElementBindServer.aspx", "mode=clientList&SiteId=" + site));
        }

        [Fact]
        public void ExtFieldsAndExtensionData()
        {
            string user = Guid.NewGuid().ToString();
            string obj = Guid.NewGuid().ToString();
            Assert.True(JsonReturn.parse(server.Get(Pages + "ExtFieldServer.aspx", "mode=add&Name=color&Value=red&UserId=" + user + "&ObjectId=" + obj)).success);
            // UserId and ObjectId are both fresh, so Single fails if the add stored no row or more
            // than one.
            ExtField field = JsonConvert.DeserializeObject<ExtFieldList>(server.Get(Pages + "ExtFieldServer.aspx", "mode=clientList&UserId=" + user + "&ObjectId=" + obj)).Single();
            Assert.Equal("red", field.Value);

            // The edit sends only Name, Value and id; the UserId check after reload shows that
            // fields not sent are kept.
            Assert.True(JsonReturn.parse(server.Get(Pages + "ExtFieldServer.aspx", "mode=edit&Name=colour&Value=blue&id=" + field.Id)).success);
            ExtField edited = JsonConvert.DeserializeObject<ExtField>(server.Get(Pages + "ExtFieldServer.aspx", "mode=load&id=" + field.Id));
            Assert.Equal(new[] { "colour", "blue", user }, new[] { edited.Name, edited.Value, edited.UserId });

            Assert.True(JsonReturn.parse(server.Get(Pages + "ExtensionDataServer.aspx", "mode=add&FieldId=" + field.Id + "&ObjectId=" + obj + "&Value=navy")).success);
            // This clientList has no filter, so the new row is picked out by its FieldId.
            ExtensionDataList data = JsonConvert.DeserializeObject<ExtensionDataList>(server.Get(Pages + "ExtensionDataServer.aspx", "mode=clientList"));
            Assert.Equal("navy", data.Single(d => d.FieldId == field.Id).Value);
        }

        [Fact]
        public void CitiesByParentWithCodeEditedAndHouseTenants()
        {
            City parent = NewCity(0);
            City child = NewCity(parent.Id);
            CityList children = JsonConvert.DeserializeObject<CityList>(server.Get(Pages + "CityServer.aspx", "mode=clientList&parent=" + parent.Id));
            Assert.Equal(child.Id, children.Single().Id);
            // Only Code is sent; reloading through the manager shows Code changed while Name
            // stayed.
            Assert.True(JsonReturn.parse(server.Get(Pages + "CityServer.aspx", "mode=edit&Id=" + child.Id + "&Code=0571")).success);
            Assert.Equal("0571", CityManager.getInstance().Load(child.Id.ToString()).Code);
            Assert.Equal(child.Name, CityManager.getInstance().Load(child.Id.ToString()).Name);

            string address = Guid.NewGuid().ToString();
            // Two houses at one fresh address differ only by RoomCount. The id of the 3-room house
            // is then found through the manager, using the column name House_Address.
            Assert.True(JsonReturn.parse(server.Get(Pages + "HouseTenantServer.aspx", "mode=add&Address=" + address + "&RoomCount=3")).success);
            Assert.True(JsonReturn.parse(server.Get(Pages + "HouseTenantServer.aspx", "mode=add&Address=" + address + "&RoomCount=1")).success);
            QueryBuilder at = new QueryBuilder();
            at.AddQuery("House_Address", address);
            string id = HouseTenantManager.getInstance().GetList(at).Single(h => h.RoomCount == 3).Id;

            Assert.True(JsonReturn.parse(server.Get(Pages + "HouseTenantServer.aspx", "mode=save&Id=" + id + "&Floor=5&Area=88.5")).success);
            HouseTenant house = JsonConvert.DeserializeObject<HouseTenant>(server.Get(Pages + "HouseTenantServer.aspx", "mode=load&Id=" + id));
            // The save sent only Floor and Area; Address and RoomCount from the add survive, Floor
            // reads back as the string "5" and Area as decimal 88.5.
            Assert.Equal(new object[] { address, 3, "5", 88.5m }, new object[] { house.Address, house.RoomCount, house.Floor, house.Area });
        }

        /// <summary>
        /// City ids are ints that are not set here, so the row is reloaded through column c_name by
        /// its unique Guid name to learn the id assigned on insert.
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
