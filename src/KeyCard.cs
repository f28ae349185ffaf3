/*
 * Reads and writes guest key cards through two native library functions, passing connection values
 * from DeviceSettings on every call. Both methods follow the same pattern: an exception from the
 * call becomes a KeyCardDeviceException with code "DLL", and a nonzero return becomes one carrying
 * the numeric code plus GetDescription text. Validity times cross the native boundary as
 * ten-character yyMMddHHmm strings in both directions, so seconds are not kept.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Quirco.Common.DeviceIntergration.KeyCard;

namespace Torvitro.HMS.KeyLock.Hoist
{
    public class HoistKeyCardDevice : BaseKeyCardDevice<HoistSettings>
    {
        [DllImport("btlock57N.dll", SetLastError = true)]
        public static extern int DBWrite_Guest_Card(string ip, int port, byte dataBaseType, string doorId, string suitdoor, string pubDoor,
            string beginTime, string endTime, string dataSource, string userId, string password);

        /// <summary>
        /// Unlike the write call, the StringBuilder parameters here are outputs that the library
        /// fills.
        /// </summary>
        [DllImport("btlock57N.dll", SetLastError = true)]
        public static extern int DBRead_Guest_Card(string ip, int port, byte dataBaseType, StringBuilder doorId, string suitdoor, string pubDoor,
            StringBuilder beginTime, StringBuilder endTime, string dataSource, string userId, string password);

        public override KeyCardReadInfo ReadCard()
        {
            // These are output buffers: their capacity of 256 characters sets the most text the
            // native read can put into each one.
            var rcvBeginTime = new StringBuilder(256);
            var rcvEndTime = new StringBuilder(256);
            var rcvDoorId = new StringBuilder(256);
            int retVal;
            try
            {
                retVal = DBRead_Guest_Card(
                    DeviceSettings.Ip, 
                    DeviceSettings.Port, 
                    DeviceSettings.DataBaseType, 
                    rcvDoorId, 
                    "", "", 
                    rcvBeginTime, 
                    rcvEndTime, 
                    DeviceSettings.DataSource,
                    DeviceSettings.UserId, 
                    DeviceSettings.Password);
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка при вызове функции из библиотеки:" + ex.Message);
                throw new KeyCardDeviceException("DLL", "Ошибка при вызове функции из библиотеки:" + ex.Message);
            }
            // Zero is success. Any other code throws, so for example 2 gives a message ending in
            // "No card error".
            if (retVal != 0)
            {
                Log.Error($"Ошибка {retVal} при чтении карты.");
                throw new KeyCardDeviceException(retVal.ToString(), $"Ошибка {retVal} при чтении карты. "
                    + GetDescription(retVal));
            }

            // ParseExact needs exactly ten digits, as two-digit year, month, day, hour and minute.
            // Any other buffer content throws a FormatException, which is not wrapped in
            // KeyCardDeviceException.
            var cardInfo = new KeyCardReadInfo
            {
                RoomNo = rcvDoorId.ToString(),
                DateTimeFrom = DateTime.ParseExact(rcvBeginTime.ToString(), "yyMMddHHmm", CultureInfo.InvariantCulture),
                DateTimeTo = DateTime.ParseExact(rcvEndTime.ToString(), "yyMMddHHmm", CultureInfo.InvariantCulture)
            };
            return cardInfo;
        }

        public override void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode)
        {
            // Both dates must be set: .Value throws InvalidOperationException on a null
            // DateTimeFrom or DateTimeTo before any native call. Formatting drops seconds, so
            // 14:05:59 is written as minute 05.
            var sBeginTime = cardInfo.DateTimeFrom.Value.ToString("yyMMddHHmm");
            var sEndTime = cardInfo.DateTimeTo.Value.ToString("yyMMddHHmm");
            int retVal;
            try
            {
                // The trace shows every value sent except the password, which is written as
                // asterisks.
                Log.Trace("Параметры записи:\t Ip="+ DeviceSettings.Ip 
                    + $"\t Port={DeviceSettings.Port}"
                    + $"\t dataBaseType={DeviceSettings.DataBaseType}"
                    + "\t doorId=" + cardInfo.RoomNo + "\t beginTime=" + sBeginTime 
                    + "\t endTime=" + sEndTime
                    +"\t dataSource=" + DeviceSettings.DataSource 
                    + "\t userId=" + DeviceSettings.UserId + "\t password=***");
                retVal = DBWrite_Guest_Card(
                    DeviceSettings.Ip,
                    DeviceSettings.Port,
                    DeviceSettings.DataBaseType,
                    cardInfo.RoomNo, 
                    "", "",
                    sBeginTime, 
                    sEndTime,
                    DeviceSettings.DataSource,
                    DeviceSettings.UserId,
                    DeviceSettings.Password);
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка при вызове функции из библиотеки:" + ex.Message);
                throw new KeyCardDeviceException("DLL", "Ошибка при вызове функции из библиотеки:" + ex.Message);
            }
            // A nonzero write code is handled like a read failure, with a message from
            // GetDescription. For example, 8 yields "Room ID not exist error".
            if (retVal != 0)
            {
                Log.Error($"Ошибка {retVal} при записи карты.");
                throw new KeyCardDeviceException(retVal.ToString(), $"Ошибка {retVal} при записи карты. "
                    + GetDescription(retVal));
            }
        }

        /// <summary>
        /// Maps a native return code to English text for exception messages. Codes 0 to 13 and 255
        /// have entries. Any other code, such as 42, falls through to the same "Failure" text as
        /// 255.
        /// </summary>
        private static string GetDescription(int error)
        {
            switch (error)
            {
                case 0:
                    return "Success";
                case 255:
                    return "Failure";
                case 1:
                    return "Open serial com port error";
                case 2:
                    return "No card error";
                case 3:
                    return "Card type error";
                case 4:
                    return "Read card error";
                case 5:
                    return "Hotel password error";
                case 6:
                    return "Write card error";
                case 7:
                    return "Database connection error";
                case 8:
                    return "Room ID not exist error";
                case 9:
                    return "Room card and Room ID not correct";
                case 10:
                    return "System busy";
                case 11:
                    return "Room type error";
                case 12:
                    return "Rooms are full";
                case 13:
                    return "Password changed unsuccessfully";

            }
            return "Failure";
        }

    }
}
