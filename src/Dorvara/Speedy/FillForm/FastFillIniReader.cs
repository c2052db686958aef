/*
 * Imports a quick-fill field set from an INI file that is opened once in the constructor.
 * ImportInf saves a new group under the given name, reads itemcount from the ChineseGB section,
 * and stores one Familiar per numbered entry, each pointing at that group.
 */
using Dorvara.Speedy.FillForm;
using CloudPublish.Manager;
using dorvara.ini;
using CloudPublish.Model;
using CloudPublish.Dict;
using System;

namespace Dorvara.Speedy.FillForm
{
	    /// <summary>
    /// 快速填写配置文件操作类
    /// </summary>
	public class FastFillIniReader
	{
		 /// <summary>
    /// 读取INI文件对象
    /// </summary>
    private INIFile helper = null;

    /// <summary>
    /// Every key is read from this one section of the INI file.
    /// </summary>
    private string sectionName = "ChineseGB";

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="infFile">配置文件</param>
	public FastFillIniReader(string infFile)
	{
        helper = new INIFile(infFile);
	}

    /// <summary>
    /// 导入INF到系统
    /// </summary>
    /// <param name="name"></param>
    public void  ImportInf(string name)
    {
        //创建分组对象
        FamiliarGroup groupModel=new FamiliarGroup();
        groupModel.Id = Guid.NewGuid().ToString();
        groupModel.Name = name;
        // The group is created and saved first; each item below copies its Id into GroupId.
        FamiliarGroupManager.getInstance().AddEntity(groupModel);

        FamiliarList list = new FamiliarList();

        int count = helper.GetInteger(sectionName,"itemcount", 0);


        // Entries are numbered from 1: itemcount=2 reads Item1, Label1 and Name1, then Item2,
        // Label2 and Name2; a count of 0 saves only the group.
        for (int index = 1; index <= count; index++)
        {
            string itemKey = "Item" + index;
            string labelKey = "Label" + index;
            string nameKey = "Name" + index;


            Familiar model = new Familiar();
            model.Id = Guid.NewGuid().ToString();
            model.GroupId = groupModel.Id;
            model.BindField = helper.GetValue(sectionName, itemKey);
            model.LabelCode = helper.GetValue(sectionName, labelKey);
            model.IdCode = helper.GetValue(sectionName, nameKey);
            model.Label = helper.GetValue(sectionName, itemKey);

            list.Add(model);
            FamiliarManager.getInstance().AddEntity(model);
        }

    }
	}
}
