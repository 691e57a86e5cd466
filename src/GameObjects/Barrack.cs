/*
 * A Building that sends out creeps. Every spawnDelay seconds Update adds one creep near the
 * barrack, on one of its paths picked at random, while InGameScreen.creeps holds fewer than
 * InGameScreen.MaxNumberOfCreeps. The kind is picked at random from the three that InGameScreen
 * loads (4way, cloud and blade), each with its own bullet.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Screens;

namespace Hackathon.GameObjects
{
    class Barrack : Building
    {
        private List<Path> paths;
        private float fSpawnTimer;
        private float spawnDelay = 3f;
        private static Random random = new Random();

        public Barrack(Texture2D texture, Texture2D overlay, int Width, int Height, Vector2 position, List<Path> paths, int health)
            : base(texture, overlay, Width, Height, position, 1)
        {
            this.paths = paths;
            this.health = this.maxHealth = health;
            this.fSpawnTimer = 0;
            this.GenerateOverlayColors();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            fSpawnTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (fSpawnTimer > spawnDelay)
            {
                fSpawnTimer = 0;
                if (InGameScreen.creeps.Count < InGameScreen.MaxNumberOfCreeps && paths.Count > 0)
                {
                    InGameScreen.creeps.Add(Spawn());
                }
            }
        }

        /// <summary>
        /// Makes a creep of a random kind within 100 pixels of the barrack's centre, kept inside
        /// the map.
        /// </summary>
        private Creep Spawn()
        {
            Texture2D texture, overlay, bullet;
            switch (random.Next(3))
            {
                case 0:
                    texture = InGameScreen.creepTexture;
                    overlay = InGameScreen.creepOverlayTexture;
                    bullet = InGameScreen.BulletTexture;
                    break;
                case 1:
                    texture = InGameScreen.cloudTexture;
                    overlay = InGameScreen.cloudOverlayTexture;
                    bullet = InGameScreen.CloudBulletTexture;
                    break;
                default:
                    texture = InGameScreen.bladeTexture;
                    overlay = InGameScreen.bladeOverlayTexture;
                    bullet = InGameScreen.TriangleBulletTexture;
                    break;
            }
            Vector2 position = getCenter() + InGameScreen.randomVector(-100, 100) - new Vector2(texture.Width / 2, texture.Height / 2);
            position.X = MathHelper.Clamp(position.X, 0, InGameScreen.map.Width - texture.Width);
            position.Y = MathHelper.Clamp(position.Y, 0, InGameScreen.map.Height - texture.Height);
            Creep creep = new Creep(texture, overlay, position, paths[random.Next(paths.Count)], texture.Width, texture.Height);
            creep.range = 400;
            creep.fFireChangeDelay = 1f;
            creep.bulletTexture = bullet;
            return creep;
        }
    }
}
