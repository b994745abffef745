using System;
using System.Net.Http;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using MimeKit;
using ExcelDna.Integration;
using System.Runtime.CompilerServices;

namespace PririTia {
    public partial class Aek6wZv : INotifyPropertyChanged {
        /// <summary>
        /// Returns null on success or when already cancelled, otherwise a message from aeCore.g.
        /// </summary>
        public async Task<string> Ae3qJkvn(CancellationTokenSource? cts = null, List<int>? Ae4vz4gy = default) {
            if (cts == null) cts = Ae7aq2hw;
            if (cts.IsCancellationRequested) return null;
            if (!aeCore.AexVY1g) await aeCore.Aek3zyz;
			if (Ae4vz4gy == null || Ae4vz4gy.Count < 1) { return aeCore.g[158]; }
			if (Ae8jGZX.Count < 1) { return aeCore.g[159]; }

			var steps = new List<List<string>>();
			// Only 0..Count-1 are tested, so chosen indexes outside that range have no effect.
			for (int i = 0; i < this.Ae8jGZX.Count; i++) { if (!Ae4vz4gy.Contains(i)) { steps.Add(aeCore.Clone(this.Ae8jGZX[i])); } }
			await AejbWx.Ae3qJk2x(AeJQQ4g, steps, cts);
			await AejbWx.Ae3g4z2q(cts);

			if (!aeCore.AexVY1g) await aeCore.Aek3zyz;
			Ae4qxQ4v(AeJQQ4g);

			return null;
        }


        /// <summary>
        /// Each chosen index is moved ahead of the step before it, and a run of chosen steps moves
        /// together. For example, steps [A,B,C,D] with {1,2} become [B,C,A,D] and the method
        /// returns [0,1].
        /// </summary>
        public async Task<List<int>> AejbvC(CancellationTokenSource? cts = null, List<int>? Ae4vz4gy = default) {
            List<int> joinedIndexes = new List<int>();
            if (cts == null) cts = Ae7aq2hw;
            if (cts.IsCancellationRequested) return joinedIndexes;
            if (!aeCore.AexVY1g) await aeCore.Aek3zyz;
            if (Ae4vz4gy == null || Ae4vz4gy.Count < 1) { return joinedIndexes; }
            if (Ae8jGZX.Count < 2) { return joinedIndexes; }
            bool _join = false;
            List<string> slice = new List<string>();
            var steps = new List<List<string>>();
            for (int i = 0; i < this.Ae8jGZX.Count; i++) {
                if (slice.Count == 0) {
                    if (i == this.Ae8jGZX.Count - 1) {
                        var _steps = aeCore.Clone(this.Ae8jGZX[i]);
                        steps.Add(_steps);
                    } else {
                        if (Ae4vz4gy.Contains(i + 1) && !Ae4vz4gy.Contains(i)) {
                            // slice holds the displaced step i while the chosen steps after it are
                            // added first.
                            slice = aeCore.Clone(this.Ae8jGZX[i]);
                            var _join_steps = aeCore.Clone(this.Ae8jGZX[i + 1]);
                            steps.Add(_join_steps);
                            joinedIndexes.Add(i);
                            _join = true;
                        } else {
                            var _steps = aeCore.Clone(this.Ae8jGZX[i]);
                            steps.Add(_steps);
                        }
                    }
                } else {
                    if (i == this.Ae8jGZX.Count - 1) {
                        var _steps = aeCore.Clone(slice);
                        steps.Add(_steps);
                        slice.Clear();
                        _join = true;
                    } else {
                        if (Ae4vz4gy.Contains(i + 1)) {
                            var _join_steps = aeCore.Clone(this.Ae8jGZX[i + 1]);
                            steps.Add(_join_steps);
                            joinedIndexes.Add(i);
                            _join = true;
                        } else {
                            // Cloned before Clear so the added step is not emptied along with
                            // slice.
                            var _steps = aeCore.Clone(slice);
                            steps.Add(_steps);
                            slice.Clear();
                            _join = true;
                        }
                    }
                }
            }

            if (_join) {
                await AejbWx.Ae3qJk2x(AeJQQ4g, steps, cts);
                await AejbWx.Ae3g4z2q(cts);
                if (!aeCore.AexVY1g) await aeCore.Aek3zyz;
                Ae4qxQ4v(AeJQQ4g);
            } else {
                // Nothing moved, for example when only index 0 was chosen, so the chosen indexes
                // come back unchanged.
                joinedIndexes = new List<int>(Ae4vz4gy);
            }
            return joinedIndexes;
        }


        /// <summary>
        /// Returns false only when already cancelled.
        /// </summary>
        public async Task<bool> Ae3zXA(CancellationTokenSource? cts = null) {
            if (cts == null) cts = Ae7aq2hw;
            if (cts.IsCancellationRequested) return false;
            if (SelectedSheet == "ᴁ Step Results") {
                await AeQj4xv(cts);
            } else {
                if (!aeCore.AexVY1g) await aeCore.Aek3zyz;
                if (AejbWx?.Ae8j0vZ3j != null) {
                    await AejbWx.AejzGb(true, cts);
                    await AejbWx.AebJy(null, cts);
                }
            }

            return true;
        }

        public async Task Ae1BBdl7(object? tag) {
            // Does nothing unless all three members are set.
            if(Ae1kKQk.Ae8djWH == null || Ae1kKQk.Ae3eV8Uv == null || Ae1kKQk.Aek43DzI == null) return;
            // With no tag, the handler receives a list holding the handler itself.
            if(tag == null) tag = new List<object> { Ae1kKQk.Ae8djWH };
            await aeCore.Ae8llQ();

            await Ae1kKQk.Ae8djWH(tag);
        }

    }
}
