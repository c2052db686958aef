/*
 * Serves Employ records to web requests. Each handler reads parameters from the HttpRequest,
 * passes the work to the shared EmployManager and returns the manager's Result or the data as JSON
 * text. The class also describes the Employ columns for an Ext grid and a field list. Add and Edit
 * bind request values onto an entity by reflection before saving.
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
  public class EmployFacade
  {
    private static EmployFacade instance=null;
    /// <summary>
    /// Creates the instance on the first call and returns that same object on later calls; the
    /// manager field is filled when the instance is constructed.
    /// </summary>
    public static EmployFacade getInstance()
    {
      if(instance==null)
      {
        instance=new EmployFacade();
      }
      return instance;
    }


    private EmployManager manager=EmployManager.getInstance();

    public string getFieldList()
    {
    	Fields fields=new Fields();
    	fields.Add("Employ_Id");
			fields.Add("Employ_Person");
			fields.Add("Employ_Salary");
			fields.Add("Employ_Province");
			fields.Add("Employ_City");
			fields.Add("Employ_Area");
			fields.Add("Employ_College");
			return fields.ToString();
    }

    public ExtGridPanel Grid(string divId)
    {
      ExtGridPanel grid=new ExtGridPanel("gridcpp_Site",divId,divId,"");
      ExtGridColumns cols=grid.columnSet;
      cols.AddColumn("Id","Employ_Id",100,true,true);
			cols.AddColumn("人数","Employ_Person",100,true);
			cols.AddColumn("月薪","Employ_Salary",100,true);
			cols.AddColumn("省","Employ_Province",100,true);
			cols.AddColumn("市","Employ_City",100,true);
			cols.AddColumn("地区","Employ_Area",100,true);
			cols.AddColumn("学历","Employ_College",100,true);

      return grid;
    }

    public string Query(HttpRequest request)
    {
      // Builds the where clause from the request parameters that match the fields described by
      // EmployDict, and passes it to the manager as text.
      QueryBuilder where= ReflectionObject.GetQuery(request,typeof(EmployDict));
      DataSet dataset=manager.GetDataSet(where.ToString());
      return JsonBuilder.Convert(dataset.Tables[0]);
    }

    public string QueryJson(HttpRequest request)
    {
      // The empty where string asks the manager for the unfiltered set.
      DataSet dataset=manager.GetDataSet("");
      return JsonBuilder.Convert(dataset.Tables[0]);
    }

    public string Delete(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      return manager.DeleteEntity(id).getJsonMessage();
    }

    public string Edit(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      Employ entity=CloudPublish.Manager.EmployManager.getInstance().Load(id);
      // When the id matches no record, a failure message is returned instead of binding the
      // request onto null.
      if (entity == null) return new dorvara.Common.Result { returnMessage = "保存失败" }.getJsonMessage();
      entity=(Employ)ReflectionObject.GetModel(entity,entity.GetType(),request);
      return manager.UpdateEntity(entity).getJsonMessage();
    }

    public string Add(HttpRequest request)
    {
      Employ entity=new Employ();
      entity=(Employ)ReflectionObject.GetModel(entity,entity.GetType(),request);
      // The Id is set after binding, so any Id sent in the request is replaced by a new GUID.
      entity.Id=Guid.NewGuid().ToString();
      return manager.AddEntity(entity).getJsonMessage();
    }

    public EmployList GetList(QueryBuilder where)
    {
      return manager.GetList(where);
    }

    public EmployList GetList(string where)
    {
      return manager.GetList(where);
    }

    public string Load(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      Employ entity=manager.Load(id);
      if(entity!=null)
      {
        return entity.toJSON();
      }
      // When nothing matches, this returns null rather than an empty string.
      return null;
    }


    public Employ Load(string id)
    {
      return manager.Load(id);
    }

  }

}
