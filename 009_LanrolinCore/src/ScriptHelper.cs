/*
 * Runs VBScript through a COM ScriptControl against job objects. AddScriptObject exposes an object
 * under a name, plus each SubObject-marked property under a dotted name, so it must run before
 * RunScript for scripts to reach them. RunScript first rewrites the script so each UseCall-marked
 * member path, gathered recursively from Statics.GetJobObjects, is preceded by "Call". It then
 * executes the script and rethrows failures with section, page and line details.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using static Lanrolin.Core.LanrolinJobObject;

namespace Lanrolin.Core
{
    public class ScriptHelper
    {
        private readonly dynamic scriptControl = Microsoft.VisualBasic.Interaction.CreateObject("ScriptControl");

        private string PrepareCalls(string code)
        {
            string newCode = code;

            List<string> allCalls = new List<string>();

            var allObjects = Statics.GetJobObjects();

            foreach (KeyValuePair<string, Type> obj in allObjects)
            {
                allCalls.AddRange(CallsForType(obj.Value, obj.Key));
            }

            foreach (string s in allCalls)
            {
                // This is a plain substring replacement, so a path also matches inside longer
                // names. The next two lines move a "Call" that landed after "Wizard." to the front
                // and collapse doubled keywords.
                newCode = newCode.Replace(s, "Call " + s);
                newCode = newCode.Replace("Wizard.Call ", "Call Wizard.");
                newCode = newCode.Replace("Call Call", "Call");
            }

            return newCode;
        }

        private List<string> CallsForType(Type type, string Prefix)
        {
            List<string> list = new List<string>();

            MemberInfo[] info = type.GetMembers();

            foreach (MemberInfo i in info)
            {
                if (i.IsDefined(typeof(UseCall), false))
                {
                    list.Add(Prefix + "." + i.Name);
                }
                // Recurses into the property's type with a longer prefix, so key "Job", SubObject
                // "Data" and UseCall member "Save" yield "Job.Data.Save".
                if (i.IsDefined(typeof(SubObject), false))
                    list.AddRange(CallsForType(type.GetProperty(i.Name).PropertyType, Prefix + "." + i.Name));
            }
            return list;
        }

        public void AddScriptObject(string name, LanrolinJobObject wjoObject)
        {
            scriptControl.Language = "VBScript";
            scriptControl.AllowUI = true;

            scriptControl.AddObject(name, (object)wjoObject, false);

            //Also need to add subobjects
            MemberInfo[] info = wjoObject.GetType().GetMembers();

            foreach (MemberInfo i in info)
            {
                if (i.IsDefined(typeof(SubObject), false))
                {
                    scriptControl.AddObject(name + "." + i.Name, wjoObject.GetType().GetProperty(i.Name).GetValue(wjoObject, null), false);
                }
            }


        }

        public void RunScript(string section, int page, string code)
        {
            try
            {
                string newcode = PrepareCalls(code);

                scriptControl.ExecuteStatement(newcode);

            }
            catch (Exception)
            {
                throw new LanrolinException("Script error " + (section == "Main" ? "in page " + page.ToString() + " " : "") + "on " + section + " script line " + scriptControl.Error.Line.ToString() + ": " +
                     scriptControl.Error.Description, LogFile.MessageType.Script);
            }
        }
    }
}
