using System;
using System.Collections.Generic;
using IronPython;
using IronPython.Hosting;
using System.Windows.Controls;
using System.Windows.Media;


namespace AIEditor.Core
{
    /// <summary>
    /// Holds the scripting engine and the scene controls in static fields, so every AIEngine
    /// instance shares one engine, tree, tab and script list, and each new instance replaces them
    /// for all.
    /// </summary>
    public class AIEngine
    {
        public static PythonEngine ScriptEngine;
        public  static TabControl ScriptTab;
        public  static TreeView SceneTree;
        public AIDraw Draw;
        public ListBox ListVariables;
        public ComboBox ComboSceneScript;
        /// <summary>
        /// SET: Sets adds a new file name to the script filename dictionary
        /// </summary>
        public string AddScriptFilename
        {
            set
            {
                // The filename is both key and value; a file imported again is already listed,
                // and its script is read from the file when it runs.
                if (ScriptFiles.ContainsKey(value)) return;
                ScriptFiles.Add(value,value); //The filename is used as its own key

                //Add the script file listing to AIActor objects and the combobox
                foreach (string keyValue in ScriptEngine.Globals.Keys)
                {
                    // Actors are found by runtime type name, so only objects of a class named
                    // exactly AIActor get the new script entry; squares and other globals are
                    // skipped.
                    if (ScriptEngine.Globals[keyValue]?.GetType().Name == "AIActor")
                    {
                        ((AIActor)ScriptEngine.Globals[keyValue]).ActorScript.Items.Add(value);
                    }

                }
        
                // This runs after the actors are updated, so the scene combo box only gets the
                // name once the dictionary add has succeeded.
                ComboSceneScript.Items.Add(value);

            }
        
        }
        public static Dictionary<string, string> ScriptFiles;


        public AIEngine(DrawingCanvas drawScreen, TabControl scriptTab, TreeView sceneTree, ComboBox comboSceneScript, ListBox listVariables)
        {
            //Create our drawing helper for the drawing canvas
            Draw = new AIDraw(drawScreen);

            ScriptTab = scriptTab;
            SceneTree = sceneTree;
           
            // ScriptFiles must exist before any actor is created, because AIActor.AddTreeItem
            // reads its keys.
            ScriptFiles = new Dictionary<string, string>();

            ComboSceneScript = comboSceneScript;
            ListVariables = listVariables;
            
            //Create the Python Scripting engine
            ScriptEngine = new PythonEngine();

            //Load our AIEditor.Core dll into the script engine
            ScriptEngine.LoadAssembly(System.Reflection.Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "\\AIEditor.Core.dll"));

            //Load the absolute required dll's
            AddAssembly(System.Reflection.Assembly.LoadWithPartialName("System"));
            AddAssembly(System.Reflection.Assembly.LoadWithPartialName("System.Windows.Forms"));
            AddAssembly(System.Reflection.Assembly.LoadWithPartialName("WindowsBase"));
            AddAssembly(System.Reflection.Assembly.LoadWithPartialName("PresentationCore"));
            AddAssembly(System.Reflection.Assembly.LoadWithPartialName("PresentationFramework"));
            
            //Add all of our import scripts
            AddImport("clr");
            AddImport("System");
            AddImport("System.Windows.Point");
            AddImport("System.Windows.Media.Brushes");
            AddImport("System.Windows.Input");

            //Add all of our variable globals
            AddVariable("drawScreen", drawScreen);
            // Key.None gives scripts a "key" global that is already defined before any key press.
            AddVariable("key", System.Windows.Input.Key.None);
           
             
            
        }

        /// <summary>
        /// Adds an assembly to the script engine.  This allows the IronPython script to use the assembly as well
        /// </summary>
        /// <param name="assembly">Assembly to add</param>
        public void AddAssembly(System.Reflection.Assembly assembly)
        {
            ScriptEngine.LoadAssembly(assembly);
        }

       /// <summary>
       /// Add a script import statement.  This gives the script access to the statement such as (c# -> using System.Windows;)
       /// </summary>
       /// <param name="import">The import statement (ex. "System.Windows")</param>
        public void AddImport(string import)
        {
            ScriptEngine.Import(import);
        }

        public void AddVariable(string variable, object value)
        {
            // A duplicate name only shows a message box; the earlier value stays and no exception
            // reaches the caller.
            if (!ScriptEngine.Globals.ContainsKey(variable))
                ScriptEngine.Globals.Add(variable,value);
            else
                System.Windows.MessageBox.Show("Variable: " + variable + " already exists");
        }

        
    }
}
