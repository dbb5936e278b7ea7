/*
 * Items are Movers of kind item. A hit removes one through Die, which clears alive, and a graze
 * makes it ungrazable before the base handler runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace atela {
    class Item : Mover {
        public Item(WorkerManager workers_) : base(workers_) {
            kind = Kind.item;
        }
        public override void Graze(Mover grazeObject) {
            grazable = false;
            base.Graze(grazeObject);
        }
        public override void Hit() {
            Die();
            base.Hit();
        }
        public override void Render() {
            base.Render();
        }
    }
}
