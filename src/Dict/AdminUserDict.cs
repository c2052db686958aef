/*
 * Column-name constants for the admin user table, each one prefixed with admin_. Because they are
 * const, their values are compiled into the code that uses them, so anyone who changes a value
 * must rebuild the code that depends on it.
 */
using System;

namespace CloudPublish.Dict {
	public class AdminUserDict{
		//admin_Id
        public const string Id = "admin_Id";

//admin_LoginName
        public const string LoginName = "admin_LoginName";

//admin_Password
        public const string Password = "admin_Password";

//admin_Type
        public const string Type = "admin_Type";

//admin_money
        public const string Money = "admin_money";

//admin_CreateTime
        public const string CreateTime = "admin_CreateTime";

//admin_Mobile
        public const string Mobile = "admin_Mobile";

//admin_RealName
        public const string RealName = "admin_RealName";

//admin_Email
        public const string Email = "admin_Email";

//admin_OnlineTime
        public const string OnlineTime = "admin_OnlineTime";

//admin_ReferId
        public const string ReferId = "admin_ReferId";

	}
}
