// Stand-in for the USB library of the ATMega16 board (V-USB). It is not the board: it does what the
// board does for the code that drives it, with its inputs taken from the environment:
//   ATMEGA16_ADC0      code 0..1023 converted on ADC channel 0 (read at each conversion)
//   ATMEGA16_DS18B20   temperature, °C, of the one DS18B20 on the 1-Wire bus; unset: no sensor
//   ATMEGA16_UNPLUGGED set: the board is absent and IsOpen() is false
using System;
using System.Globalization;

namespace AvrUsbDevice
{
    public class ATMega16
    {
        #region private fields
        //-------------------------------------------
        private byte _adcsra;
        private int _adc;
        private int _scratchpad = 0x0550; // 85 °C, as a DS18B20 holds it after power-on
        private int _readIndex;
        //-------------------------------------------
        #endregion
        #region constructors
        //-------------------------------------------
        public ATMega16(ushort vid, ushort pid)
        {}
        //-------------------------------------------
        #endregion
        #region registers
        //-------------------------------------------
        public bool IsOpen()
        {
            return Environment.GetEnvironmentVariable("ATMEGA16_UNPLUGGED") == null;
        }
        public byte ADMUX { get; set; }
        /// <summary>
        /// ADEN (0x80) | ADSC (0x40) converts the channel in ADMUX, then ADIF (0x10) is set;
        /// writing 1 to ADIF clears it
        /// </summary>
        public byte ADCSRA
        {
            get { return _adcsra; }
            set
            {
                _adcsra = (byte)((value & ~0x10) | (_adcsra & ~value & 0x10));
                if ((_adcsra & 0xC0) == 0xC0)
                {
                    _adc = Math.Min(1023, (int)Input("ATMEGA16_ADC" + (ADMUX & 0x1F)));
                    _adcsra = (byte)((_adcsra & ~0x40) | 0x10);
                }
            }
        }
        public byte ADCL { get { return (byte)(_adc & 0xFF); } }
        public byte ADCH { get { return (byte)(_adc >> 8); } }
        public byte DDRB { get; set; }
        public byte DDRD { get; set; }
        public byte PORTB { get; set; }
        public byte PORTD { get; set; }
        //-------------------------------------------
        #endregion
        #region 1-Wire
        //-------------------------------------------
        /// <summary>
        /// number of devices found on the bus
        /// </summary>
        public byte OWSearchAll()
        {
            return (byte)(SensorPresent() ? 1 : 0);
        }
        public void OWReset()
        {
            _readIndex = 2;
        }
        /// <summary>
        /// Convert T (0x44) takes the temperature, in sixteenths of a degree
        /// </summary>
        public void OWCommand(byte command)
        {
            if (command == 0x44 && SensorPresent())
                _scratchpad = (int)Math.Round(Input("ATMEGA16_DS18B20") * 16) & 0xFFFF;
        }
        /// <summary>
        /// Read Scratchpad (0xBE) of the device with this index
        /// </summary>
        public void OWCommand(byte command, byte index)
        {
            if (command == 0xBE && SensorPresent()) _readIndex = 0;
        }
        /// <summary>
        /// temperature's low byte, then its high byte; 0xFF from an idle bus
        /// </summary>
        public byte OWReadByte()
        {
            if (_readIndex >= 2) return 0xFF;
            return (byte)(_scratchpad >> (8 * _readIndex++));
        }
        //-------------------------------------------
        #endregion
        #region inputs
        //-------------------------------------------
        private static bool SensorPresent()
        {
            return Environment.GetEnvironmentVariable("ATMEGA16_DS18B20") != null;
        }
        private static double Input(string name)
        {
            string s = Environment.GetEnvironmentVariable(name);
            return s == null ? 0 : double.Parse(s, CultureInfo.InvariantCulture);
        }
        //-------------------------------------------
        #endregion
    }
}
