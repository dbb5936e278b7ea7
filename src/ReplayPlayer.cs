/*
 * Replays a recorded game by swapping the player's input for stored states. The constructor loads
 * the stream and takes its first value as the seed. Each DecideMoveState then reads the next value
 * and decodes it with the table Player.ConvertState uses. Update still records states, but
 * OutputReplayData skips writing for this class.
 */
using System.IO;

namespace atela {
    class ReplayPlayer : Player {
        public ReplayPlayer(WorkerManager workers_, Stream stream)
            : base(workers_, 0) {
            replayData = new ReplayData(0);
            replayData.LoadData(stream);
            // The first value read becomes the seed, so a recording's stream is expected to begin
            // with it.
            seed = replayData.getData();
        }

        protected override void DecideMoveState() {
            showGideLine = false;
            // One value is consumed per Update, matching the one value Player records per frame.
            int intState = replayData.getData();
            // For example, 8 becomes 3 with the guide line on, which decodes to forward.
            if (intState > 4) {
                intState -= 5;
                showGideLine = true;
            }
            switch (intState) {
                case 0:
                    moveState = MoveState.back;
                    break;
                case 1:
                    moveState = MoveState.rightTurn;
                    break;
                case 2:
                    moveState = MoveState.leftTurn;
                    break;
                case 3:
                    moveState = MoveState.forward;
                    break;
                default:
                    moveState = MoveState.pause;
                    break;
            }
        }
    }
}
