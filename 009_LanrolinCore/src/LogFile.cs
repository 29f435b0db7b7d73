/*
 * Keeps a log as an append-only text file and reads it back. LogMessage flattens the text to one
 * line, counts the lines already in the file to number the new one, and appends "number TAB time
 * TAB code TAB text". GetMessages splits those lines back into Message records and turns each code
 * into a MessageType through FromCode. LogFilteredMessage is LogMessage gated by the settings
 * filter, and ShowLog opens the file in Explorer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Lanrolin.Core
{
    /// <summary>
    /// A log kept in one text file: one line per message, "number, time, type code, text" separated
    /// by tabs. The job logs, the global Lanrolin.Log and each service's log are LogFiles.
    /// </summary>
    public class LogFile
    {
        /// <summary>
        /// Both writing and parsing use the invariant culture, so an entry reads back the same on
        /// any machine locale.
        /// </summary>
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        private readonly string path;

        public LogFile(string path)
        {
            this.path = path;
        }

        public string Path => path;

        /// <summary>
        /// The kind of a message; its LogType is what Settings.LogTypesToNotLog filters on.
        /// </summary>
        public class MessageType
        {
            /// <summary>
            /// The numeric value of each member is the code written to the file, from ProccessStep
            /// 0 through Generic 15, so reordering or inserting members changes how existing logs
            /// read back.
            /// </summary>
            public enum LogType
            {
                ProccessStep,
                System,
                Script,
                PDF,
                QuickPDF,
                Email,
                POD,
                DocCycle,
                calveMex,
                License,
                Printing,
                DigitalSignature,
                Settings,
                ControlJob,
                Parameter,
                Generic
            }

            public static readonly MessageType ProccessStep = new MessageType(LogType.ProccessStep, "Process Step");
            public static readonly MessageType System = new MessageType(LogType.System, "System");
            public static readonly MessageType Script = new MessageType(LogType.Script, "Script");
            public static readonly MessageType PDF = new MessageType(LogType.PDF, "PDF");
            public static readonly MessageType QuickPDF = new MessageType(LogType.QuickPDF, "QuickPDF");
            public static readonly MessageType Email = new MessageType(LogType.Email, "Email");
            public static readonly MessageType POD = new MessageType(LogType.POD, "POD");
            public static readonly MessageType DocCycle = new MessageType(LogType.DocCycle, "DocCycle");
            public static readonly MessageType calveMex = new MessageType(LogType.calveMex, "calveMex");
            public static readonly MessageType License = new MessageType(LogType.License, "License");
            public static readonly MessageType Printing = new MessageType(LogType.Printing, "Printing");
            public static readonly MessageType DigitalSignature = new MessageType(LogType.DigitalSignature, "Digital Signature");
            public static readonly MessageType Settings = new MessageType(LogType.Settings, "Settings");
            public static readonly MessageType ControlJob = new MessageType(LogType.ControlJob, "Control Job");
            public static readonly MessageType Parameter = new MessageType(LogType.Parameter, "Parameter");
            public static readonly MessageType Generic = new MessageType(LogType.Generic, "Generic");

            /// <summary>
            /// The constructor is private, so the static fields below are the only instances, and
            /// FromCode relies on that to map a code to one of them.
            /// </summary>
            private MessageType(LogType type, string description)
            {
                Type = type;
                Description = description;
            }

            public LogType Type { get; }

            public int Code => (int)Type;

            public string Description { get; }

            /// <summary>
            /// Scans the public MessageType fields by reflection and returns the one whose Code
            /// matches, so 5 gives Email; a code with no field, such as 99, falls back to Generic
            /// rather than failing.
            /// </summary>
            public static MessageType FromCode(int code)
            {
                foreach (var field in typeof(MessageType).GetFields())
                    if (field.FieldType == typeof(MessageType) && ((MessageType)field.GetValue(null)).Code == code)
                        return (MessageType)field.GetValue(null);
                return Generic;
            }

            /// <summary>
            /// Only the three progress kinds get the information icon; every other type, Generic
            /// included, shows the error icon.
            /// </summary>
            public Icon GetIcon()
            {
                if (Type == LogType.ProccessStep || Type == LogType.ControlJob || Type == LogType.Parameter)
                    return SystemIcons.Information;
                return SystemIcons.Error;
            }

            public override string ToString() => Description;
        }

        public class Message
        {
            public int Num;
            public MessageType Type;
            public DateTime Time;
            public string Info;
        }

        public void LogMessage(string message, MessageType type)
        {
            // Keeps each message on one line with exactly four tab-separated fields: carriage
            // returns are dropped, line feeds become " | " and tabs become spaces, and null logs
            // as empty text.
            string text = (message ?? "").Replace("\r", "").Replace("\n", " | ").Replace("\t", " ");
            // When another writer holds the file, an IOException is raised; attempts 0 to 19 wait
            // 50 ms and retry, and the exception from the 21st attempt reaches the caller. Other
            // exceptions are not retried.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    string directory = System.IO.Path.GetDirectoryName(path);
                    // Creates a missing folder; a bare file name has an empty directory, so
                    // nothing is created for it.
                    if (directory != "" && !Directory.Exists(directory)) Directory.CreateDirectory(directory);
                    // FileShare.Read lets GetMessages read meanwhile but makes a second writer
                    // fail and retry, so counting and appending happen under one open handle.
                    using (var stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
                    {
                        // The new line's number comes from counting the existing lines, so a file
                        // with three lines gives 4; the whole file is read on every call.
                        int num = 1;
                        // The reader leaves the stream open so the writer can reuse it after
                        // seeking to the end.
                        using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true))
                            while (reader.ReadLine() != null) num++;
                        stream.Seek(0, SeekOrigin.End);
                        // UTF-8 without a byte-order mark, so an appended entry never puts a BOM
                        // in the middle of the file.
                        using (var writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false)))
                            writer.WriteLine(num + "\t" + DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture) + "\t" + type.Code + "\t" + text);
                    }
                    return;
                }
                catch (IOException) when (tries < 20)
                {
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Logs the message unless its type is one of Settings.LogTypesToNotLog.
        /// </summary>
        public void LogFilteredMessage(string message, MessageType type)
        {
            if (!global::Lanrolin.Core.Settings.LogTypesToNotLog.Contains(type.Type))
                LogMessage(message, type);
        }

        public IEnumerable<Message> GetMessages()
        {
            var messages = new List<Message>();
            if (!File.Exists(path)) return messages;

            string[] lines;
            // FileShare.ReadWrite lets the file be read while LogMessage has it open for writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                lines = reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string line in lines)
            {
                // Splitting into at most four parts keeps any later tab inside Info; a line with
                // fewer fields, or with a non-numeric number or code, is skipped.
                string[] parts = line.TrimEnd('\r').Split(new[] { '\t' }, 4);
                if (parts.Length < 4 || !int.TryParse(parts[0], out int num) || !int.TryParse(parts[2], out int code)) continue;
                // An unreadable time does not drop the line; the message keeps DateTime.MinValue.
                DateTime.TryParseExact(parts[1], TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime time);
                messages.Add(new Message { Num = num, Time = time, Type = MessageType.FromCode(code), Info = parts[3] });
            }
            return messages;
        }

        public void ShowLog()
        {
            // Nothing opens until a message has been logged, because the file does not exist
            // before that.
            if (File.Exists(path))
                Process.Start("explorer.exe", "\"" + path + "\"");
        }
    }
}
