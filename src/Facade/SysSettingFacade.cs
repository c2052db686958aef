/*
 * Exposes system setting records to web requests. Request parameters are turned into queries or
 * bound onto a SysSetting entity, SysSettingManager does the database work, and results go back as
 * JSON strings. A single instance is reused. Three columns (id, info price and info cost) are
 * described for the grid and the field list.
 */
using System;
using System.Web;
using System.Data;

using dorvara.ext;
using dorvara.data.sql;
using dorvara.http;
using dorvara.Json;

using CloudPublish.Model;
using CloudPublish.Manager;
using CloudPublish.Dict;


namespace CloudPublish.Facade
{
  public class SysSettingFacade
  {
    private static SysSettingFacade instance=null;
    public static SysSettingFacade getInstance()
    {
      if(instance==null)
      {
        instance=new SysSettingFacade();
      }
      return instance;
    }


    private SysSettingManager manager=SysSettingManager.getInstance();

    public string getFieldList()
    {
    	Fields fields=new Fields();
    	fields.Add("Setting_Id");
			fields.Add("Setting_InfoPrice");
			fields.Add("Setting_InfoCost");
			return fields.ToString();
    }

    public ExtGridPanel Grid(string divId)
    {
      ExtGridPanel grid=new ExtGridPanel("gridcpp_Site",divId,divId,"");
      ExtGridColumns cols=grid.columnSet;
      // The column headers are empty strings, so only the field names identify these columns; the
      // fifth argument is given only on the id column.
      cols.AddColumn("","Setting_Id",100,true,true);
			cols.AddColumn("","Setting_InfoPrice",100,true);
			cols.AddColumn("","Setting_InfoCost",100,true);

      return grid;
    }

    public string Query(HttpRequest request)
    {
      // Request parameters are matched against SysSettingDict to build the filter.
      QueryBuilder where= ReflectionObject.GetQuery(request,typeof(SysSettingDict));
      DataSet dataset=manager.GetDataSet(where.ToString());
      return JsonBuilder.Convert(dataset.Tables[0]);
    }

    public string QueryJson(HttpRequest request)
    {
      DataSet dataset=manager.GetDataSet("");
      return JsonBuilder.Convert(dataset.Tables[0]);
    }

    public string Delete(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      return CloudPublish.Manager.SysSettingManager.getInstance().DeleteEntity(id).getJsonMessage();
    }

    public string Edit(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      SysSetting entity=CloudPublish.Manager.SysSettingManager.getInstance().Load(id);
      // When the id matches no record, the failure message is returned before any binding.
      if (entity == null) return new dorvara.Common.Result { returnMessage = "保存失败" }.getJsonMessage();
      // Request values are applied onto the loaded entity, and then the whole entity is written
      // back.
      entity=(SysSetting)ReflectionObject.GetModel(entity,entity.GetType(),request);
      return CloudPublish.Manager.SysSettingManager.getInstance().UpdateEntity(entity).getJsonMessage();
    }

    public string Add(HttpRequest request)
    {
      SysSetting entity=new SysSetting();
      entity=(SysSetting)ReflectionObject.GetModel(entity,entity.GetType(),request);
      // A fresh GUID replaces any Id bound from the request.
      entity.Id=Guid.NewGuid().ToString();
      return CloudPublish.Manager.SysSettingManager.getInstance().AddEntity(entity).getJsonMessage();
    }

    public SysSettingList GetList(QueryBuilder where)
    {
      return manager.GetList(where);
    }

    public SysSettingList GetList(string where)
    {
      return manager.GetList(where);
    }

    public string Load(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      SysSetting entity=CloudPublish.Manager.SysSettingManager.getInstance().Load(id);
      // When nothing matches, this returns an empty string rather than null.
      return entity == null ? "" : entity.toJSON();
    }


    public SysSetting Load(string id)
    {
      return CloudPublish.Manager.SysSettingManager.getInstance().Load(id);
    }

  }

}
