/*
 * Holds the licence session that the whole process shares: an activation state (Active or
 * Pending), a status code (None or Expired), and a set of flag, number, date and text slots that
 * are only set. ServiceRegistry builds one HostSession in a static readonly field and gives the
 * same instance to every caller of YqBTjT44X. Expiry goes through two steps: pajek2Kr1 moves the
 * state to Pending when it is told Expired, and fc then sets the status and makes the state Active
 * again. gILkJBKr7 sets the status alone and leaves the state as it is.
 */
using System;

namespace ActivationState
{
	/// <summary>
	/// Active is the first member, so it is the enum's default value.
	/// </summary>
	internal enum n
	{
		Active,
		Pending
	}
}

namespace Steps
{
	/// <summary>
	/// None is the first member, so an unassigned StepCode reads as None.
	/// </summary>
	internal enum StepCode
	{
		None,
		Expired
	}
}

namespace WJayottY179BnAMBvD
{
	/// <summary>
	/// The licence session of this process: its status, its state and what the checkers report.
	/// </summary>
	internal interface IHostSession
	{
		ActivationState.n DhGnx8KvB();
		Steps.StepCode fb();
		void gILkJBKr7(Steps.StepCode code);
		void pajek2Kr1(Steps.StepCode code);
		void fc(Steps.StepCode code);
		object Rhk9GLO86E();
		void VgV9QofVsb(bool value);
		void fh(bool value);
		void fC5ydCN4K(int value);
		void fg(int value);
		void TQrl6KwQS(bool value);
		void dOUhqNU4g(DateTime value);
		void aE6fdrrVg(bool value);
		void EkCbX8CP5(int value);
		void ehvw4hpDG(int value);
		void o3OOBr8yW(bool value);
		void fk(int value);
		void vNPRRwQBA(int value);
		void fl(bool value);
		void FAYcDm6S6(int value);
		void fi(bool value);
		void UNFFZiwfG(int value);
		void OiCGXjSDb(bool value);
		void fe(string value);
		void Ot49MSU0Jd(string value);
		void qxE9jJ9md7(bool value);
		void fn(bool value);
		void nif9Uo3m6Z(bool value);
		void v0k9HTKCuT(bool value);
		void Nya9pmGtYV(bool value);
		void UaY9ijhMr7(bool value);
		void DH69WWmQGv(bool value);
		void OiB9ddDtwk(int value);
		void Y1T95SVRcN(bool value);
	}

	internal class HostSession : IHostSession
	{
		/// <summary>
		/// The state is set to Active here, and gILkJBKr7 never changes it.
		/// </summary>
		private ActivationState.n state = ActivationState.n.Active;
		/// <summary>
		/// With no initialiser this starts as None, so a new session has not expired.
		/// </summary>
		private Steps.StepCode status;
		private bool enabled, visible, active, locked, owned, started, valid, ready, isChecked, found, dirty, isSealed, hidden, open, paused, synced;
		private int index, count, level, timeout, limit, offset, retries, mode, priority;
		private DateTime date;
		private string name, key;

		public ActivationState.n DhGnx8KvB() { return state; }
		public Steps.StepCode fb() { return status; }
		public void gILkJBKr7(Steps.StepCode code) { status = code; }

		/// <summary>
		/// An active session that is told it has expired waits, Pending, to be settled by fc.
		/// </summary>
		public void pajek2Kr1(Steps.StepCode code)
		{
			// Any other code, None included, leaves the state unchanged.
			if (code == Steps.StepCode.Expired)
				state = ActivationState.n.Pending;
		}

		/// <summary>
		/// Settles a pending session with the status it is given, and makes it active again.
		/// </summary>
		public void fc(Steps.StepCode code)
		{
			// fc does not check that the state was Pending; on an active session it only sets the
			// status.
			status = code;
			state = ActivationState.n.Active;
		}

		/// <summary>
		/// The same state that DhGnx8KvB returns, but boxed as an object.
		/// </summary>
		public object Rhk9GLO86E() { return state; }
		public void VgV9QofVsb(bool value) { enabled = value; }
		public void fh(bool value) { visible = value; }
		public void fC5ydCN4K(int value) { index = value; }
		public void fg(int value) { count = value; }
		public void TQrl6KwQS(bool value) { active = value; }
		public void dOUhqNU4g(DateTime value) { date = value; }
		public void aE6fdrrVg(bool value) { locked = value; }
		public void EkCbX8CP5(int value) { level = value; }
		public void ehvw4hpDG(int value) { timeout = value; }
		public void o3OOBr8yW(bool value) { owned = value; }
		public void fk(int value) { limit = value; }
		public void vNPRRwQBA(int value) { offset = value; }
		public void fl(bool value) { started = value; }
		public void FAYcDm6S6(int value) { retries = value; }
		public void fi(bool value) { valid = value; }
		public void UNFFZiwfG(int value) { mode = value; }
		public void OiCGXjSDb(bool value) { ready = value; }
		public void fe(string value) { name = value; }
		public void Ot49MSU0Jd(string value) { key = value; }
		public void qxE9jJ9md7(bool value) { isChecked = value; }
		public void fn(bool value) { found = value; }
		public void nif9Uo3m6Z(bool value) { dirty = value; }
		public void v0k9HTKCuT(bool value) { isSealed = value; }
		public void Nya9pmGtYV(bool value) { hidden = value; }
		public void UaY9ijhMr7(bool value) { open = value; }
		public void DH69WWmQGv(bool value) { paused = value; }
		public void OiB9ddDtwk(int value) { priority = value; }
		public void Y1T95SVRcN(bool value) { synced = value; }
	}
}

namespace Services
{
	internal static class ServiceRegistry
	{
		/// <summary>
		/// The runtime runs this static initialiser once, so every caller gets this single session.
		/// </summary>
		private static readonly WJayottY179BnAMBvD.IHostSession session = new WJayottY179BnAMBvD.HostSession();

		/// <summary>
		/// The one session that the whole process shares.
		/// </summary>
		internal static WJayottY179BnAMBvD.IHostSession YqBTjT44X()
		{
			return session;
		}
	}
}
