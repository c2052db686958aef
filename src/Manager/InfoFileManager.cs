/*
 * Wraps InfoFileDAL inserts, updates and deletes in Result objects that carry a success flag and a
 * message. A single instance is created lazily and returned by getInstance.
 */
using dorvara.Common;

namespace CloudPublish.Manager
{
	/// <summary>
	/// InfoFile manager
	/// </summary>
	public class InfoFileManager:CloudPublish.DAL.InfoFileDAL
	{
		#region instance
		public static InfoFileManager getInstance()
		{
			if (instance == null)
			{
				instance = new InfoFileManager();
			}
			return instance;
		}
		#endregion

		#region 操作接口 ...
		public Result AddEntity(CloudPublish.Model.InfoFile model)
		{
			Result ret = new Result();
			ret.returnResult = this.Insert(model);
			ret.returnMessage = ret.returnResult ? "添加成功" : "添加失败";
			return ret;
		}

		public Result UpdateEntity(CloudPublish.Model.InfoFile model)
		{
			Result ret = new Result();
			ret.returnResult = this.Update(model);
			ret.returnMessage = ret.returnResult ? "保存成功" : "保存失败";
			return ret;
		}

		public Result DeleteEntity(string keyIds)
		{
			Result ret = new Result();
			// Keys are deleted in order and the loop stops at the first failure. For "a,b,c" with
			// b failing, a stays deleted and c is never tried. An empty keyIds still passes one
			// empty key to Delete.
			string[] keys = keyIds.Split(',');
			for(int i = 0; i < keys.Length; ++ i)
			{
				if(!this.Delete(keys[i]))
				{
					ret.returnMessage = "删除失败";
					return ret;
				}
			}
			ret.returnResult = true;
			ret.returnMessage = "删除成功";
			return ret;
		}
		#endregion

		private static InfoFileManager instance = null;
	}
}
