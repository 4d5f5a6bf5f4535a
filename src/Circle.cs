using System;
using Microsoft.Xna.Framework;

namespace Game1020
{
    /// <summary>
    /// Circle struct
    /// </summary>
    struct Circle
    {
        private Vector2 center;//field
        private float radius;//field

        //getter
        public Vector2 Center
        {
            get { return center; }
        }

        //getter setter
        public float CenterX
        {
            get { return center.X; }
            set { center.X = value; }
        }


        //getter setter
        public float CenterY
        {
            get { return center.Y; }
            set { center.Y = value; }
        }

        //getter
        public float Radius
        {
            get { return radius; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="centerX"></param>
        /// <param name="centerY"></param>
        /// <param name="newRadius"></param>
        public Circle(float centerX, float centerY, float newRadius)
        {
            this.center.X = centerX;
            this.center.Y = centerY;
            this.radius = newRadius;
        }

        /// <summary>
        /// rectangle boundray
        /// </summary>
        public Rectangle BoundRectangle
        {
            get
            {
                // The radius is cast to int before doubling, so a radius of 15.7 gives a width of
                // 30, not 31.
                return new Rectangle((int)(this.center.X - radius), (int)(this.center.Y - radius), 2 * (int)this.radius, 2 * (int)this.radius);
            }
        }

        /// <summary>
        /// check circle intersect circle
        /// </summary>
        /// <param name="checkCircle"></param>
        /// <returns></returns>
        public bool Intersect(Circle checkCircle)
        {
            // The distance is compared against the sum of the radii, so circles that only touch,
            // where the distance equals the sum, count as intersecting.
            float disBet = (float)Math.Sqrt(((this.center.X - checkCircle.center.X) * (this.center.X - checkCircle.center.X)) + ((this.center.Y - checkCircle.center.Y) * (this.center.Y - checkCircle.center.Y)));
            if (disBet <= this.radius + checkCircle.radius)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// check circle intersect rectangle
        /// </summary>
        /// <param name="checkRec"></param>
        /// <returns></returns>
        public bool Intersect(Rectangle checkRec)
        {
            //Check inside rectangle
            if (checkRec.Contains((int)this.center.X, (int)this.center.Y))
            {
                // The center is truncated to int before Contains, so a fractional center just
                // outside the left or top edge can still count as inside.
                return true;
            }

            //Check inside top
            if (this.center.Y < checkRec.Top)
            {
                //for left corner
                if (this.center.X < checkRec.Left)
                {
                    //Intersect with Left Top Corner
                    return Intersect(new Circle(checkRec.Left, checkRec.Top, 0.0f));
                }
                //for Right corner
                else if (this.center.X > checkRec.Right)
                {
                    //Intersect with Right Top Corner
                    return Intersect(new Circle(checkRec.Right, checkRec.Top, 0.0f));
                }
                // The center is above the rectangle and between its left and right edges, so only
                // the vertical gap matters. Plain touching, where center plus radius equals Top,
                // does not count, unlike the corner cases.
                return (this.center.Y + radius) > checkRec.Top;
            }

            //Check inside bottom
            if (this.center.Y > checkRec.Bottom)
            {
                //for left corder
                if (this.center.X < checkRec.Left)
                {
                    //Intersect with Left Bottom Corner
                    return Intersect(new Circle(checkRec.Left, checkRec.Bottom, 0.0f));
                }
                //for right corner
                else if (this.center.X > checkRec.Right)
                {
                    //Intersect with Right Bottom Corner
                    return Intersect(new Circle(checkRec.Right, checkRec.Bottom, 0.0f));
                }
                // The center is below the rectangle, so this is the same test as for the top edge,
                // mirrored.
                return (this.center.Y - radius) < checkRec.Bottom;
            }

            //check inside left
            if (this.center.X < checkRec.Left)
            {
                return (this.center.X + radius) > checkRec.Left;
            }

            //check otherwise
            return (this.center.X - radius) < checkRec.Right;
        }
    }
}
