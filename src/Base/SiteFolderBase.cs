/*
 * Holds one folder record as four string properties (Id, Name, UserId, CreateTime) over ModelBase.
 * Each is a virtual pair over a private field with no checks.
 */
using Framework;
using Newtonsoft.Json;
using Framework.Base;


namespace CloudPublish.Base {
	public class SiteFolderBase : ModelBase {

/// <summary>
/// SiteFolder
/// </summary>
		public SiteFolderBase() {
			// Every property starts as an empty string rather than null, so a fresh folder can be
			// compared or concatenated without null checks.
			Id = "";
			Name = "";
			UserId = "";
			CreateTime = "";
		} //SiteFolder

/// <summary>
/// ID
/// </summary>
		private string m_Id;
		virtual  public string Id {
			get { return m_Id; }
			set { m_Id = value;			}
		}

/// <summary>
/// 名称
/// </summary>
		private string m_Name;
		virtual  public string Name {
			get { return m_Name; }
			set { m_Name = value;			}
		}

/// <summary>
/// 用户ID
/// </summary>
		private string m_UserId;
		virtual  public string UserId {
			get { return m_UserId; }
			set { m_UserId = value;			}
		}

/// <summary>
/// 创建时间
/// </summary>
		private string m_CreateTime;
		virtual  public string CreateTime {
			get { return m_CreateTime; }
			set { m_CreateTime = value;			}
		}
	}
}
