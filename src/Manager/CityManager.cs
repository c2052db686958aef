/*
 * Adds to the City data access class a shared instance, add, update and delete wrappers that
 * return a Result, and request handlers that answer a jQuery grid with paged JSON. Handlers read
 * paging and field parameters from the request, call the inherited query, count and write methods,
 * and format the outcome with JsonBuilder or Result. AddEntity and UpdateEntity pass each model
 * through CheckData first, and CheckData accepts every model.
 */
using System;
using System.Data;
using System.Web;

using dorvara.Json;
using dorvara.Common;
using dorvara.data.sql;
using dorvara.http;
using dorvara.jquery;

using CloudPublish;
using CloudPublish.Dict;
using CloudPublish.Model;
using CloudPublish.DAL;

namespace CloudPublish.Manager
{
	/// <summary>
	/// CityManager 城市管理
	/// </summary>
	public class CityManager : CityDAL
	{
		private static CityManager instance = null;
		
		/// <summary>
		/// Property form of getInstance; both return the same lazily created object.
		/// </summary>
		public static CityManager Instance {
			get
			{
				return getInstance();
			}
		}
		
		public static CityManager getInstance()
		{
			if(instance==null)
			{
				instance=new CityManager();
			}
			return instance;
		}
		
    /// <summary>
    /// The constructor is public, so code can still create separate instances besides the shared
    /// one.
    /// </summary>
    public CityManager():base()
    {
    }
    
    public DataSet GetDataSet()
    {
      return this.GetDataSet("");
    }
				
    public CloudPublish.Model.CityList GetList()
    {
      return this.GetList("");
    }


    public Result AddCheck(City model)
		{
			Result result=new Result();
      result.returnResult=true;
		  return result;
		}
		
		
	
		/// <summary>
		/// Validation gate for AddEntity and UpdateEntity. A result with returnResult false would
		/// stop the write, but every model is accepted here.
		/// </summary>
		public Result CheckData(City model)
		{
		  Result result=new Result();
		  result.returnResult=true;
		  return result;
		}
		
		/// <summary>
		/// 添加
		/// </summary>
		public Result AddEntity(City model)
		{
		  Result result=CheckData(model);
		  if(!result.returnResult)return result;
      if(this.Insert(model))
      {
        result.returnResult=true;
        result.returnMessage="添加成功";
      }else{
        result.returnResult=false;
        result.returnMessage="添加失败";
      }
		  return result;
		}
		
		public Result UpdateEntity(City model)
		{
		  Result result=CheckData(model);
		  if(!result.returnResult)return result;
      if(this.Update(model))
      {
        result.returnResult=true;
        result.returnMessage="保存成功";
      }else{
        result.returnResult=false;
        result.returnMessage="保存失败";
      }
		  return result;
		}
		
		/// <summary>
		/// Splits the comma-separated ids and deletes them one at a time, stopping at the first
		/// failure. For "a,b,c" where b fails, a stays deleted, c is never tried, and 删除失败 is
		/// returned.
		/// </summary>
		public Result DeleteEntity(string keyIds)
		{
		  Result result=new Result();
		  string[] idArray=keyIds.Split(',');
		  for(int x=0;x<idArray.Length;x++)
		  {
		    if(!this.Delete(idArray[x]))
		    {
		      result.returnMessage="删除失败";
		      result.returnResult=false;
		      return result;
		    }
		  }
		  result.returnResult=true;
		  result.returnMessage="删除成功";
		  return result;
		}
		
    /// <summary>
    /// Returns null for every parent id, so getjQueryTree gives its builder no data.
    /// </summary>
    public DataSet LoadTree(string parentId)
    {
      return null;
    }
    
    
    #region easy ui auto crud
    public string Query(HttpRequest request)
    {
      QueryBuilder query=ReflectionObject.GetQuery(request,typeof(CityDict));
      // The request's page number is one-based and is shifted to zero-based here. For example,
      // page=2 and rows=10 give page 1 and rows 10.
      int page=PageHelper.getIntParameter(request,"page")-1;
			int rows=PageHelper.getIntParameter(request,"rows");
      // Paging runs only when rows is positive and the request page is at least one. Otherwise the
      // whole filtered set is returned without a count.
      if(rows>0 && page>=0)
      {
        int count=this.Count(query);
        // The empty orderby leaves the ordering to the pager's default.
        DataSet dataset=this.PageGet(page,rows,query.ToString(false),"");
      return JsonBuilder.ConvertJQuery(dataset.Tables[0],count);
      }else{
        DataSet dataset=this.GetDataSet(query.ToString());
        return JsonBuilder.ConvertJQuery(dataset.Tables[0]);
      }
    }
    

    public string Delete(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      return this.DeleteEntity(id).getJQueryMessage();
    }

    public string Edit(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      City entity=this.Load(id);
      if (entity == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
      entity=(City)ReflectionObject.GetModel(entity,entity.GetType(),request);
      return this.UpdateEntity(entity).getJQueryMessage();
    }

    public string Add(HttpRequest request)
    {
      City entity=new City();
      entity=(City)ReflectionObject.GetModel(entity,entity.GetType(),request);
      // No Id is generated here, unlike the Add methods of the facades.
      return this.AddEntity(entity).getJQueryMessage();
    }
    
    #endregion
    
    
    
    public string getjQueryTree(string id,string rootName)
    {
      DataSet dataset=this.LoadTree(id);
      JQueryTreeBuilder builder=new JQueryTreeBuilder();
      builder.isPutoutItem=false;
      // Tree nodes are identified by the c_id column, and the root is the requested id.
      builder.IdField="c_id";
      builder.NameFiled="";
      builder.rootId=id;
      return builder.ToString(dataset,rootName);
    }
    
    /// <summary>
    /// Unlike Query, this always pages with the total count, without checking rows or page first.
    /// </summary>
    public string getTreeQuery(HttpRequest request)
    {
      QueryBuilder query=ReflectionObject.GetQuery(request,typeof(CityDict));
      string parentId=PageHelper.GetParameter(request,"parentId");
      int page=PageHelper.getIntParameter(request,"page")-1;
			int rows=PageHelper.getIntParameter(request,"rows");
      int count=this.Count(query);
      DataSet dataset=this.PageGet(page,rows,query.ToString(false),"");
      return JsonBuilder.ConvertJQuery(dataset.Tables[0],count);
    }

	}
}
