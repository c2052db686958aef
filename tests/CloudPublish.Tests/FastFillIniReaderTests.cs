/*
 * Writes a temporary .inf file in INI layout with one section, imports it under a unique group
 * name, then reads the stored group and its fields back through the managers. The file declares
 * itemcount=2 but also carries an Item3 line, so the check for exactly two fields requires the
 * import to stop at the declared count. The file is deleted in finally, even if the import throws.
 */
using System;
using System.IO;
using CloudPublish.Dict;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.data.sql;
using Dorvara.Speedy.FillForm;
using Xunit;

namespace CloudPublish.Tests
{
    public class FastFillIniReaderTests
    {
        [Fact]
        public void ImportInfStoresTheGroupWithItsFields()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inf");
            File.WriteAllText(path, "[ChineseGB]\r\nitemcount=2\r\nItem1=姓名\r\nLabel1=lblName\r\nName1=txtName\r\n"
                + "Item2=电话\r\nLabel2=lblPhone\r\nName2=txtPhone\r\nItem3=多余\r\n");
            string name = "导入" + Guid.NewGuid();
            try
            {
                new FastFillIniReader(path).ImportInf(name);
            }
            finally
            {
                File.Delete(path);
            }

            FamiliarGroup group = FamiliarGroupManager.getInstance().Load(FamiliarGroupDict.Name, name);
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(FamiliarDict.GroupId, group.Id);
            where.setOrderBy(FamiliarDict.IdCode);
            FamiliarList fields = FamiliarManager.getInstance().GetList(where);
            Assert.Equal(2, fields.Count);
            // BindField and Label both come from the ItemN text, LabelCode from LabelN and IdCode
            // from NameN; ordering by IdCode puts txtName before txtPhone.
            Assert.Equal(new[] { "姓名", "姓名", "lblName", "txtName" },
                new[] { fields[0].BindField, fields[0].Label, fields[0].LabelCode, fields[0].IdCode });
            Assert.Equal(new[] { "电话", "电话", "lblPhone", "txtPhone" },
                new[] { fields[1].BindField, fields[1].Label, fields[1].LabelCode, fields[1].IdCode });
        }
    }
}
