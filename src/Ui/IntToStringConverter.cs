using System;

namespace Ui
{
    public static class IntToStringConverter
    {
        internal static TimeSpan ParseTimeSpan(string text, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 92. TimeSpan.Parse throws on text it cannot read; "1:2:3", for
                // example, gives 1 h 2 min 3 s.
                switch (b ^ a)
                {
                    case 92:
                        return TimeSpan.Parse(text);
                }
            }
        }
    }
}
