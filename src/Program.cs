/*
 * Starts the program by creating the Atela game object and handing control to its run loop.
 */
using System;

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion Using Statements

namespace atela
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Run blocks until the game exits; the using block then disposes the game.
            using (var game = new Atela())
                game.Run();
        }
    }
}
