
/*
 * Sends an eight-byte CAN frame through the program-wide syncUpdate sender.
 */
namespace BradaVex.ConnectStyle_CAN {
    public class Update {
        public static void CAN_Send_8Data(uint CAN_id, byte CAN_ide, byte[] data)
        {
            Program.syncUpdate.SendCAN(new CANFrame(CAN_id, CAN_ide, 8, data));
        }
    }
}
