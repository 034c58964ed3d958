/*
 * Wraps fixed printer command sequences as strings that subclasses build in their constructors and
 * callers read through Command or GetBytes. The set-cut-position command carries a 16-bit
 * adjustment, low byte first, while the two save commands differ only in one mode byte.
 */
namespace SolnoVo.Modules.PrinterService.Printer.Order
{
    public class POSCommand
    {
        protected string m_Command;

        public string Command
        {
            get
            {
                return m_Command;
            }
        }

        /// <summary>
        /// Keeps only the low 8 bits of each char, so these commands must contain only values from
        /// 0 to 255.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] bytes = new byte[m_Command.Length];
            for(int index = 0; index < m_Command.Length;index++)
            {
                bytes[index] = (byte)m_Command[index];
            }
            return bytes;
        }
    }

    class SetCutPositionCommand : POSCommand
    {
        /// <summary>
        /// Appending to the null field starts a new string. An adjustment of 300 ends with the
        /// bytes 44 and 1.
        /// </summary>
        public SetCutPositionCommand(int adjustment)
        {
            m_Command += (char)0x1D;
            m_Command += '(';
            m_Command += 'F';
            m_Command += (char)0x04;
            m_Command += (char)0x00;
            m_Command += (char)0x02;
            m_Command += (char)0x00;
            m_Command += (char)(adjustment % 256);
            m_Command += (char)(adjustment / 256);
        }
    }

    public class SaveCutPositionVolatileCommand : POSCommand
    {
        /// <summary>
        /// Differs from SaveCutPositionCommand only in its sixth byte, 0x01 instead of 0x03.
        /// </summary>
        public SaveCutPositionVolatileCommand()
        {
            m_Command += (char)0x1D;
            m_Command += '(';
            m_Command += 'M';
            m_Command += (char)0x02;
            m_Command += (char)0x00;
            m_Command += (char)0x01;
            m_Command += (char)0x01;
        }
    }

    public class SaveCutPositionCommand : POSCommand
    {
        public SaveCutPositionCommand()
        {
            m_Command += (char)0x1D;
            m_Command += '(';
            m_Command += 'M';
            m_Command += (char)0x02;
            m_Command += (char)0x00;
            m_Command += (char)0x03;
            m_Command += (char)0x01;
        }
    }
}
