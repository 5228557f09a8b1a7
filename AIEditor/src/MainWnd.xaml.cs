using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using AIEditor.Core;
using Microsoft.Win32; // needed for OpenFileDialog class
using System.Windows.Threading;
using IronPython.Hosting;

namespace AIEditor
{
    /// <summary>
    /// Interaction logic for MainWnd.xaml
    /// </summary>
    public partial class MainWnd : Window
    {
        public AIEditor.Core.AIEngine Engine;
        private DispatcherTimer timerGameLoop;
        bool gameLoop = false;
        bool playScene = true;
        private MemoryStream consoleStream;

        public MainWnd()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Setup the AIEngine
            Engine = new AIEngine(drawingScreen,
                                  tabScript, 
                                  treeScene,
                                  comboScript,
                                  listVariables);

            // Use our console output stream
            SetConsoleStandardOutput();

            // File menus
            menuImportScript.Click += new RoutedEventHandler(menuImportScript_Click);
            menuItemExit.Click += new RoutedEventHandler(menuItemExit_Click);

            // Toolbar 
            btnCreateActor.Click += new RoutedEventHandler(btnCreateActor_Click);
            btnCreateSquare.Click += new RoutedEventHandler(btnCreateSquare_Click);
            btnPlay.Click += new RoutedEventHandler(btnPlay_Click);

            // Drawing events in the Screen tab
            drawingScreen.MouseLeftButtonDown += new MouseButtonEventHandler(drawingScreen_MouseLeftButtonDown);
            drawingScreen.MouseLeftButtonUp += new MouseButtonEventHandler(drawingScreen_MouseLeftButtonUp);
            drawingScreen.MouseRightButtonDown += new MouseButtonEventHandler(drawingScreen_MouseRightButtonDown);
            drawingScreen.MouseMove += new MouseEventHandler(drawingScreen_MouseMove);
            this.SizeChanged += new SizeChangedEventHandler(MainWnd_SizeChanged);

            // Maximize window on startup
            WindowState = WindowState.Maximized;

            Closing += new System.ComponentModel.CancelEventHandler(MainWnd_Closing);

            KeyDown += new KeyEventHandler(MainWnd_KeyDown);
            KeyUp += new KeyEventHandler(MainWnd_KeyUp);

            // Set up our game loop
            timerGameLoop = new DispatcherTimer();
            timerGameLoop.Tick += new EventHandler(timerGameLoop_Tick);
            // 50 ms gives about 20 scene-script runs per second when each run finishes within the
            // interval.
            timerGameLoop.Interval = new TimeSpan(0, 0, 0, 0, 50);

            txtConsole.KeyDown += new KeyEventHandler(txtConsole_KeyDown);
        }

        // Use our own MemoryStream as standard output
        private void SetConsoleStandardOutput()
        {
            consoleStream = new MemoryStream();
            // Standard output and error share one stream, so errors and prints appear interleaved
            // in the console.
            AIEngine.ScriptEngine.SetStandardOutput(consoleStream);
            AIEngine.ScriptEngine.SetStandardError(consoleStream);
        }

        // Resize the drawing surface
        private void MainWnd_SizeChanged(Object sender, EventArgs e)
        {
            Engine.Draw.DrawResizedBackground();
        }

        // If the window is closing, we need to close our console stream
        void MainWnd_Closing(object sender, EventArgs e)
        {
            // After this the stream is closed; any later write from a script or a console read
            // would fail.
            consoleStream.Close();
        }

        private void MainWnd_KeyDown(object sender, KeyEventArgs e)
        {
            // Scripts read the last pressed key from the "key" global; releasing any key clears
            // it, even while another is still held.
            AIEngine.ScriptEngine.Globals["key"] = e.Key;
        }

        private void MainWnd_KeyUp(object sender, KeyEventArgs e)
        {
            AIEngine.ScriptEngine.Globals["key"] = null;
        }

        // Import a script and add it to the engine
        private void menuImportScript_Click(Object sender, EventArgs e)
        {
            // Configure open file dialog box
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Python Files (*.py)|*.py|All files (*.*)|*.*"; // Filter files by extension
            openFileDialog.InitialDirectory = "";
            openFileDialog.Title = "Import Python File";

            // Show open file dialog box
            Nullable<bool> result = openFileDialog.ShowDialog();

            if (result == true)
            {
                // Setting this property is how a script is registered with the engine.
                Engine.AddScriptFilename = openFileDialog.FileName;
            }
        }

        private void menuItemExit_Click(Object sender, EventArgs e)
        {
            Close();
        }

        // Select the actor drawing tool
        private void btnCreateActor_Click(Object sender, EventArgs e)
        {
            Engine.Draw.CurrentTool = AIDraw.DrawingTools.Actor;
        }

        // Select the square drawing tool
        private void btnCreateSquare_Click(Object sender, EventArgs e)
        {
            Engine.Draw.CurrentTool = AIDraw.DrawingTools.Square;
        }

        private void btnPlay_Click(Object sender, EventArgs e)
        {
            if (playScene) // Scene is stopped, ok to add variables and start scene script
            {
                btnPlay.Content = "Stop";
                // Compile all of the actor scripts first, but DO NOT execute yet
                List<CompiledCode> actorScripts = new List<CompiledCode>();
                // Globals is enumerated while scripts are only compiled here; executing is
                // deferred to the next loop, so nothing adds globals during this enumeration.
                foreach (String key in AIEngine.ScriptEngine.Globals.Keys)
                {
                    try
                    {
                        // A global that is None in Python is null here, and not an actor.
                        if (AIEngine.ScriptEngine.Globals[key]?.GetType().Name == "AIActor")
                        {
                            // An actor with no script selected makes SelectedItem null and throws;
                            // that actor is skipped with a message.
                            String scriptName = ((AIActor)(AIEngine.ScriptEngine.Globals[key])).ActorScript.SelectedItem.ToString();
                            actorScripts.Add(AIEngine.ScriptEngine.CompileFile(AIEngine.ScriptFiles[scriptName]));
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // Execute all of the actor scripts
                foreach (CompiledCode code in actorScripts)
                {
                    try
                    {
                        code.Execute();
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // Execute the scene script and start the main loop
                try
                {
                    // With no scene script chosen, SelectedItem is null and this throws into the
                    // catch below, which resets the Play button.
                    if (!String.IsNullOrEmpty(Engine.ComboSceneScript.SelectedItem.ToString()))
                    {
                        CompiledCode compiledCode = AIEngine.ScriptEngine.CompileFile(AIEngine.ScriptFiles[Engine.ComboSceneScript.SelectedItem.ToString()]);
                        compiledCode.Execute();
                        // State only switches to running after the scene script executed once
                        // without throwing, so a failing first run leaves the scene stopped.
                        playScene = false;
                        gameLoop = true;
                        timerGameLoop.Start();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Scene script error: " + ex.Message);
                    btnPlay.Content = "Play";
                    gameLoop = false;
                    StreamConsoleData();
                }
                finally
                {
                    // Refresh our variable list
                    listVariables.Items.Clear();
                    foreach (String key in AIEngine.ScriptEngine.Globals.Keys)
                        listVariables.Items.Add(key);
                    StreamConsoleData();
                }
            }
            else // Scene is running, stop and allow for editing
            {
                // Stopping only clears the flags; the timer turns itself off on its next tick when
                // it sees gameLoop false.
                btnPlay.Content = "Play";
                gameLoop = false;
                playScene = true;
            }
        }

        // Write our MemoryStream to the console
        private void StreamConsoleData()
        {
            listConsole.Items.Clear();
            // The whole stream is reread from the start each time, so the console shows all output
            // since startup, not just the latest command.
            byte[] byteData = new byte[consoleStream.Length];
            consoleStream.Seek(0, SeekOrigin.Begin);
            consoleStream.Read(byteData, 0, byteData.Length);
            // Output is decoded as ASCII, so any non-ASCII characters written by scripts show as
            // '?'.
            string output = System.Text.Encoding.ASCII.GetString(byteData);
            // All output is added as a single list item, including its line breaks.
            listConsole.Items.Add(output);
        }

        // Draw with the current tool where the mouse was pressed
        private void drawingScreen_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Engine.Draw.DrawCurrentTool(e.GetPosition(drawingScreen));
        }

        private void drawingScreen_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Engine.Draw.CleanUp();
        }

        private void drawingScreen_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Engine.Draw.CancelDrawing();
        }

        private void drawingScreen_MouseMove(object sender, EventArgs e)
        {
            Engine.Draw.DrawAnimation(Mouse.GetPosition(drawingScreen));
        }

        // Input from the console input
        private void txtConsole_KeyDown(object sender, KeyEventArgs e)
        {            
            if (e.Key == Key.Return) // Enter was pressed
            {
                try // Python expression/statement was entered
                {
                    AIEngine.ScriptEngine.Execute(txtConsole.Text);
                    // Read the memory stream to the console
                    StreamConsoleData();
                    // Added after StreamConsoleData, which clears the list, so it stays under the
                    // output.
                    listConsole.Items.Add("Command Executed.");
                }
                catch (Exception ex)
                {
                    // Exceptions only from the Python line are shown; the console text box is not
                    // cleared either way.
                    listConsole.Items.Add(ex.Message);
                }
            }
        }

        // Run the scene script once per frame while the scene is playing
        public void timerGameLoop_Tick(object sender, EventArgs e)
        {
            // Clearing gameLoop is how both the Stop button and a script error end the loop; the
            // timer is disabled on the following tick.
            if (gameLoop)
            {
                try
                {
                    if (!String.IsNullOrEmpty(Engine.ComboSceneScript.SelectedItem.ToString()))
                    {
                        // The scene file is read and compiled again on every tick, so edits to the
                        // file take effect while playing.
                        CompiledCode compiledCode = AIEngine.ScriptEngine.CompileFile(AIEngine.ScriptFiles[Engine.ComboSceneScript.SelectedItem.ToString()]);
                        compiledCode.Execute();
                    }
                }
                catch (Exception ex)
                {
                    // Stopped before the message box, as the timer still ticks while it is open.
                    btnPlay.Content = "Play";
                    gameLoop = false;
                    playScene = true;
                    MessageBox.Show("Scene script error: " + ex.Message);
                }
            }
            else
            {
                timerGameLoop.IsEnabled = false;
            }
        }
    }
}
