/*
 * Smooths temperature readings with a two-state, constant-rate Kalman filter. State x holds the
 * temperature and its rate per second; F advances the temperature by rate times Dt, and H observes
 * the temperature only. R and QScale come from settings under ScBase, and any change to either
 * rebuilds the matrices and restarts the filter through Reset. The first reading after a reset
 * seeds the state with a zero rate and is returned unchanged. Each later reading runs a predict
 * step and an update step, and returns the corrected temperature; LastTempRate exposes both
 * states.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using System;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps.Filters
{
    public class KalmanFilter : FilterBase
    {
        private const double INIT_TEMP = 600;

        private double[,] F;
        private double[,] H;
        private double[,] Q;
        private double[,] P;
        private double[] x;
        private bool _isInitialized = false;

        public KalmanFilter(string module, string filterName, string scBasePath, double pollIntervalMs) : base(module, filterName, scBasePath)
        {
            // Dt is in seconds; for example, a 500 ms poll gives 0.5.
            Dt = pollIntervalMs / 1000.0;
        }

        public double Dt { get; }

        public double R { get; private set; }

        public double QScale { get; private set; }

        public (double, double) LastTempRate { get; private set; }

        public override bool Initialize(out string reason)
        {
            reason = "";

            DATA.Subscribe(FilterName + ".R", () => R);
            DATA.Subscribe(FilterName + ".QScale", () => QScale);
            DATA.Subscribe(FilterName + ".DeltaT", () => Dt);

            var scName = ScBase + ".R";
            // With the fallback of 0 for R, the innovation variance s is just H*P*H', which
            // reaches 0 once P has shrunk to nothing; HandleFilter then takes the reading as is.
            R = SC.SafeGetValue<double>(scName, 0d);
            SC.RegisterValueChangedCallback(scName, value =>
            {
                // Only a double is accepted; a different value rebuilds and restarts the filter,
                // while the same value leaves it running.
                if (value is double r)
                {
                    if (R != r)
                    {
                        R = r;
                        Reset();
                    }
                }
                else
                {
                    LOG.Warning($"{scName} Invalid value for Kalman R: '{value}', expected an double value.");
                }
            });

            scName = ScBase + ".QScale";
            // With the fallback of 0 for QScale, Q is all zero, so P only shrinks and new readings
            // count for less and less.
            QScale = SC.SafeGetValue<double>(scName, 0d);
            SC.RegisterValueChangedCallback(scName, value =>
            {
                if (value is double qScale)
                {
                    if (QScale != qScale)
                    {
                        QScale = qScale;
                        Reset();
                    }
                }
                else
                {
                    LOG.Warning($"{scName} Invalid value for Kalman QScale: '{value}', expected an double value.");
                }
            });

            Reset();
            return true;
        }

        public void InitializeForUnitTest(double r, double qScale)
        {
            // Sets the parameters without touching settings or data subscriptions.
            R = r;
            QScale = qScale;
            Reset();
        }

        protected override double HandleFilter(double lastTemp)
        {
            // Reset must have run so that x exists. For example, a first reading of 25.0 sets x to
            // (25.0, 0) and returns 25.0.
            if (!_isInitialized)
            {
                x[0] = lastTemp;
                x[1] = 0;
                _isInitialized = true;
                LastTempRate = (x[0], x[1]);
                return LastTempRate.Item1;
            }

            // predict
            var xPred = MatMul(F, x);
            // Predicts the covariance as pPred = F P F' + Q. For example, with Dt 0.5, P the
            // identity and Q zero, pPred is [[1.25, 0.5], [0.5, 1]].
            var fp = MatMul(F, P);
            var fpft = MatMul(fp, F, false, true);
            var pPred = Add(fpft, Q);

            // update
            var innovation = new[] { lastTemp - Dot(H, xPred) };
            var pht = MatMul(pPred, new[] { H[0, 0], H[0, 1] });
            var s = H[0, 0] * pht[0] + H[0, 1] * pht[1] + R;
            // With the pPred above and R 1, s is 2.25 and k is about (0.556, 0.222), so x moves
            // from (100, 0) to about (101.11, 0.444). When s is not positive, the gain (1, 0)
            // takes the reading as the temperature and keeps the predicted rate.
            var k = s > 0 ? new[] { pht[0] / s, pht[1] / s } : new[] { 1d, 0d };

            x[0] = xPred[0] + k[0] * innovation[0];
            x[1] = xPred[1] + k[1] * innovation[0];

            var kh = new double[,]
            {
                { k[0] * H[0, 0], k[0] * H[0, 1] },
                { k[1] * H[0, 0], k[1] * H[0, 1] }
            };
            var iMinusKh = Subtract(Identity(2), kh);
            // The covariance update is P = (I − K H) pPred.
            P = MatMul(iMinusKh, pPred);

            LastTempRate = (x[0], x[1]);
            return LastTempRate.Item1;
        }

        public override void Reset()
        {
            base.Reset();

            F = new double[,] { { 1, Dt }, { 0, 1 } };
            H = new double[,] { { 1, 0 } };
            // For example, with Dt 0.5 and QScale 1, Q is [[0.015625, 0.0625], [0.0625, 0.25]].
            Q = new double[,]
            {
                { QScale * Math.Pow(Dt, 4) / 4, QScale * Math.Pow(Dt, 3) / 2 },
                { QScale * Math.Pow(Dt, 3) / 2, QScale * Math.Pow(Dt, 2) }
            };
            // P goes back to the identity and x to zero; clearing the flag makes the next reading
            // reseed the state.
            P = new double[,] { { 1, 0 }, { 0, 1 } };
            x = new double[2];
            _isInitialized = false;
        }

        /// <summary>
        /// Handles only a 2×2 matrix times a 2-element vector.
        /// </summary>
        private static double[] MatMul(double[,] A, double[] x)
        {
            return new[]
            {
                A[0, 0] * x[0] + A[0, 1] * x[1],
                A[1, 0] * x[0] + A[1, 1] * x[1]
            };
        }

        /// <summary>
        /// Sizes are taken from the shapes after the transposes are applied, and inner sizes are
        /// assumed to match; every call here passes 2×2 matrices.
        /// </summary>
        private static double[,] MatMul(double[,] A, double[,] B, bool transposeA = false, bool transposeB = false)
        {
            var rows = transposeA ? A.GetLength(1) : A.GetLength(0);
            var cols = transposeB ? B.GetLength(0) : B.GetLength(1);
            var inner = transposeA ? A.GetLength(0) : A.GetLength(1);

            var result = new double[rows, cols];
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < cols; j++)
                {
                    for (var k = 0; k < inner; k++)
                    {
                        result[i, j] += (transposeA ? A[k, i] : A[i, k]) * (transposeB ? B[j, k] : B[k, j]);
                    }
                }
            }
            return result;
        }

        private static double Dot(double[,] H, double[] x)
        {
            return H[0, 0] * x[0] + H[0, 1] * x[1];
        }

        private static double[,] Add(double[,] A, double[,] B)
        {
            var rows = A.GetLength(0);
            var cols = A.GetLength(1);
            var result = new double[rows, cols];
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < cols; j++)
                    result[i, j] = A[i, j] + B[i, j];
            }
            return result;
        }

        private static double[,] Subtract(double[,] A, double[,] B)
        {
            var rows = A.GetLength(0);
            var cols = A.GetLength(1);
            var result = new double[rows, cols];
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < cols; j++)
                    result[i, j] = A[i, j] - B[i, j];
            }
            return result;
        }

        private static double[,] Identity(int n)
        {
            var result = new double[n, n];
            for (var i = 0; i < n; i++)
                result[i, i] = 1;
            return result;
        }
    }
}
