/*
 * Defines the batch that DataWarehouse sends and its items. AnalyticsPayload holds a user id, a
 * schema, a list of items and the measured send time. DataWarehouseAction turns one enterprise
 * action into the dictionary and timestamp used as event data. DataWarehouseActionType is a closed
 * set of two named actions whose text becomes the "action" value.
 */
namespace Mitavan.Lib.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.Text.Json;


    public class AnalyticsPayload
        {
            public string UserId { get; set; }
            public string Schema { get; set; }
            /// <summary>
            /// Items are plain objects, but only DataWarehouseAction items get data and a timestamp
            /// when sent.
            /// </summary>
            public List<object> Data { get; set; }

            public TimeSpan ElapsedTime { get; set; }  //Time it takes to send the event in the payload

        }


    public class DataWarehouseAction {
        private Dictionary<string, object> _Data;
        /// <summary>
        /// Rebuilt on every read from Action and EnterpriseId; Uninstall with id 7 gives action
        /// "uninstall" and enterprise_id 7.
        /// </summary>
        public Dictionary<string, object> Data { 
            get { 
                 _Data = new Dictionary<string, object>() {
                    { "action", Action.ToString() },
                    { "enterprise_id", EnterpriseId }
                };
                 return _Data;  
            }
        }

        public bool isInital { get; set; }
        public int EnterpriseId { get; set; }
        public string EnterpriseName { get; set; }
        public string EnterpriseCode { get; set; }
        public string EnterpriseFolder {
            get {
                return $@"{PMPointer.GetDataPath()}\{EnterpriseId}";
            }
        }
        public DataWarehouseActionType Action { get; set; }
        /// <summary>
        /// For an initial action whose folder exists, this is the folder's creation time in Unix
        /// milliseconds; otherwise it is the current time, read again on each call.
        /// </summary>
        public long Timestamp {
            get {
                if (isInital && System.IO.Directory.Exists(EnterpriseFolder)) {
                    DateTime creationTime = System.IO.Directory.GetCreationTime(EnterpriseFolder);
                    return new DateTimeOffset(creationTime).ToUnixTimeMilliseconds();
                }
                return DateTimeOffset.Now.ToUnixTimeMilliseconds();
            }
        }
    }

    
    public class DataWarehouseActionType {
        /// <summary>
        /// The private constructor limits instances to the two static fields, so actions compare by
        /// reference.
        /// </summary>
        private DataWarehouseActionType( string name) {
            _typeKeyWord = name;
        }

        string _typeKeyWord;
        public override string ToString() {
            return _typeKeyWord;
        }
        public static DataWarehouseActionType Installed = new DataWarehouseActionType("install");
        public static DataWarehouseActionType Uninstall = new DataWarehouseActionType("uninstall");

    }
}
