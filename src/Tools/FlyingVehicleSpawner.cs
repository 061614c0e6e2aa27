/*
 * Cycles four flying vehicles across the screen, keeping idle ones in a queue and flying ones in a
 * list. Every five seconds of the timer, one vehicle moves from the queue to the list. A vehicle
 * that leaves the horizontal range between the two spawn edges is moved back to a randomly chosen
 * edge and requeued.
 */
using System;
using System.Collections.Generic;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
    public class FlyingVehicleSpawner
    {
        Timer timer = new Timer();
        Random rand = new Random();
        List<FlyingVehicle> activeVehicles = new List<FlyingVehicle>();
        Queue<FlyingVehicle> vehicleQueue = new Queue<FlyingVehicle>();
        const float SPAWN_DELAY = 5;
        const float SPAWN_LEFT_X = -100;
        const float SPAWN_RIGHT_X = 1300;

        public FlyingVehicleSpawner()
        {
            timer.IsLooping = true;
            timer.Start();

            // The first four launches alternate right, left, right, left; recycled vehicles take a
            // random side.
            vehicleQueue.Enqueue(new FlyingVehicle(new Vector2(SPAWN_RIGHT_X, 100), "button0", 2));
            vehicleQueue.Enqueue(new FlyingVehicle(new Vector2(SPAWN_LEFT_X, 200), "button1", 3));
            vehicleQueue.Enqueue(new FlyingVehicle(new Vector2(SPAWN_RIGHT_X, 300), "button2", 4));
            vehicleQueue.Enqueue(new FlyingVehicle(new Vector2(SPAWN_LEFT_X, 400), "button3", 7f));
        }

        public void Update(GameTime gameTime)
        {
           timer.Update(gameTime);

            // At most one vehicle is recycled per Update. The break leaves the loop right after
            // Remove, because the list must not change while foreach walks it.
            foreach(FlyingVehicle flyingCar in activeVehicles)
            {
                flyingCar.Update(gameTime);
                // The comparisons are strict, so a vehicle sitting exactly on a spawn edge counts
                // as on screen.
                if(flyingCar.X > SPAWN_RIGHT_X || flyingCar.X < SPAWN_LEFT_X)
                {
                    float spawnXPoint = getXSpawnPoint();
                    flyingCar.RepositionToSpawn(spawnXPoint);
                    vehicleQueue.Enqueue(flyingCar);
                    activeVehicles.Remove(flyingCar);
                    break;
                }
                


            }
            if (timer.Seconds>=SPAWN_DELAY && vehicleQueue.Count>0)
            {
                // The timer resets only when a vehicle launches.
                timer.Reset();
                    activeVehicles.Add(vehicleQueue.Dequeue());
                
            }

        }
        private float getXSpawnPoint()
        {
            // Next(0, 2) returns 0 or 1, giving each edge an even chance.
            int spawnLocation = rand.Next(0, 2);
            if (spawnLocation == 0)
            {
                return SPAWN_LEFT_X;

            }
            else
            {
                return SPAWN_RIGHT_X;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (FlyingVehicle flyingCar in activeVehicles)
            {
                flyingCar.Draw(spriteBatch);
            }
        }
    }
}
