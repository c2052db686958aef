/*
 * Exercises INIFile against a fresh temp file: reading values with defaults, reading integers and
 * booleans, and writing, overwriting and clearing sections. xUnit builds a new instance for each
 * test, so each test gets its own path, and it calls Dispose afterwards to delete that file.
 */
using System;
using System.IO;
using System.Text;
using dorvara.ini;
using Xunit;

namespace CloudPublish.Tests
{
    public class IniFileTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void ReadsValuesAndDefaults()
        {
            File.WriteAllText(path, "[Main]\r\nName = 小明\r\nEmpty=\r\n[Other]\r\nName=b\r\n");
            INIFile ini = new INIFile(path);
            // Section and key names match regardless of case, and the spaces around the equals
            // sign are not part of the value.
            Assert.Equal("小明", ini.GetValue("main", "NAME"));
            Assert.Equal("b", ini.GetValue("Other", "Name"));
            Assert.Equal("", ini.GetValue("Main", "Missing"));
            Assert.Equal("x", ini.GetValue("Main", "Missing", "x"));
            // An empty value counts as missing, so the default comes back.
            Assert.Equal("x", ini.GetValue("Main", "Empty", "x"));
            Assert.Equal("x", ini.GetValue("Nowhere", "Name", "x"));
            // GetValues gives raw bytes padded with NUL characters, and these are trimmed before
            // comparing.
            Assert.Equal("b", Encoding.ASCII.GetString(ini.GetValues("Other", "Name")).TrimEnd('\0'));
        }

        [Fact]
        public void ReadsIntegersAndBooleans()
        {
            File.WriteAllText(path, "[Main]\nCount=42\nText=abc\nOn=true\nOff=False\nYes=yes\n");
            INIFile ini = new INIFile(path);
            Assert.Equal(42, ini.GetInteger("Main", "Count", 7));
            Assert.Equal(7, ini.GetInteger("Main", "Missing", 7));
            // A non-numeric value yields 0, not the default 7.
            Assert.Equal(0, ini.GetInteger("Main", "Text", 7));
            Assert.True(ini.GetBoolean("Main", "On", false));
            Assert.False(ini.GetBoolean("Main", "Off", true));
            Assert.True(ini.GetBoolean("Main", "Missing", true));
            // Only true or false, in any letter case, parse; yes throws.
            Assert.Throws<FormatException>(() => ini.GetBoolean("Main", "Yes", false));
        }

        [Fact]
        public void WritesThenReadsAndClearsSections()
        {
            INIFile ini = new INIFile(path);
            ini.SetValue("A", "Key", "one");
            ini.SetValue("A", "Key", "two");
            ini.SetValue("A", "Other", "三");
            ini.SetValue("B", "Key", "b");
            Assert.Equal("two", ini.GetValue("A", "Key"));
            Assert.Equal("三", ini.GetValue("A", "Other"));
            // Clearing one section leaves the others intact; ClearAllSection then empties every
            // section, including C, which was added afterwards.
            ini.ClearSection("A");
            Assert.Equal("", ini.GetValue("A", "Key"));
            Assert.Equal("", ini.GetValue("A", "Other"));
            Assert.Equal("b", ini.GetValue("B", "Key"));
            ini.SetValue("C", "Key", "c");
            ini.ClearAllSection();
            Assert.Equal("", ini.GetValue("B", "Key"));
            Assert.Equal("", ini.GetValue("C", "Key"));
        }
    }
}
