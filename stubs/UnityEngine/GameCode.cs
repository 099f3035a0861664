// Stand-in for the Unity engine's serialized data: what the scenes and prefabs would hold, read where it shows, in the game's compiled code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	static class GameCode
	{
		struct Instruction { public int offset; public OpCode op; public int token; }

		static readonly Dictionary<short, OpCode> opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
		static readonly Dictionary<Type, (HashSet<FieldInfo> made, HashSet<FieldInfo> parentReached)> fields = new Dictionary<Type, (HashSet<FieldInfo>, HashSet<FieldInfo>)>();
		static readonly Dictionary<(MethodBase, int, MethodBase, bool), Type> callers = new Dictionary<(MethodBase, int, MethodBase, bool), Type>();

		static List<Instruction> Read(MethodBase m)
		{
			var list = new List<Instruction>();
			byte[] il;
			try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { return list; }
			for (int p = 0; il != null && p < il.Length;)
			{
				var ins = new Instruction { offset = p, op = opCodes[il[p] == 0xFE ? (short)(0xFE00 | il[p + 1]) : il[p]] };
				p += ins.op.Size;
				switch (ins.op.OperandType)
				{
					case OperandType.InlineNone: break;
					case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: p += 1; break;
					case OperandType.InlineVar: p += 2; break;
					case OperandType.InlineI8: case OperandType.InlineR: p += 8; break;
					case OperandType.InlineSwitch: p += 4 + 4 * BitConverter.ToInt32(il, p); break;
					default: ins.token = BitConverter.ToInt32(il, p); p += 4; break;
				}
				list.Add(ins);
			}
			return list;
		}

		static T Resolve<T>(MethodBase m, int token) where T : MemberInfo
		{
			try
			{
				var typeArgs = m.DeclaringType != null && m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null;
				return m.Module.ResolveMember(token, typeArgs, m.IsGenericMethod ? m.GetGenericArguments() : null) as T;
			}
			catch (Exception) { return null; }
		}

		static bool IsCall(Instruction i) { return i.op == OpCodes.Call || i.op == OpCodes.Callvirt || i.op == OpCodes.Newobj; }

		// The type's own methods, its closures' and iterators'.
		static IEnumerable<MethodBase> Methods(Type t)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (var m in t.GetMethods(all)) yield return m;
			foreach (var n in t.GetNestedTypes(BindingFlags.NonPublic | BindingFlags.Public))
				foreach (var m in Methods(n)) yield return m;
		}

		static (HashSet<FieldInfo> made, HashSet<FieldInfo> parentReached) Fields(Type t)
		{
			if (fields.TryGetValue(t, out var found)) return found;
			found = (new HashSet<FieldInfo>(), new HashSet<FieldInfo>());
			foreach (var m in Methods(t))
			{
				var code = Read(m);
				for (int i = 0; i < code.Count; i++)
				{
					if (code[i].op == OpCodes.Stfld && MadeBefore(m, code, i) && Resolve<FieldInfo>(m, code[i].token) is FieldInfo stored)
						found.made.Add(stored);
					if (code[i].op == OpCodes.Ldfld && i + 1 < code.Count && IsCall(code[i + 1]) && (Resolve<MethodBase>(m, code[i + 1].token)?.Name == "get_parent"
						|| i + 2 < code.Count && IsCall(code[i + 2]) && Resolve<MethodBase>(m, code[i + 1].token)?.Name == "get_transform" && Resolve<MethodBase>(m, code[i + 2].token)?.Name == "get_parent")
						&& Resolve<FieldInfo>(m, code[i].token) is FieldInfo read)
						found.parentReached.Add(read);
				}
			}
			return fields[t] = found;
		}

		// The value stored at i comes from an object the code makes: Instantiate, NGUITools.AddChild, AddComponent or new GameObject
		// (then perhaps GetComponent, gameObject, transform or a cast).
		static bool MadeBefore(MethodBase m, List<Instruction> code, int i)
		{
			for (int j = i - 1; j >= 0 && j >= i - 4; j--)
			{
				if (code[j].op == OpCodes.Castclass || code[j].op == OpCodes.Isinst) continue;
				if (!IsCall(code[j])) return false;
				var called = Resolve<MethodBase>(m, code[j].token);
				if (called == null) return false;
				if (called.Name == "GetComponent" || called.Name == "get_gameObject" || called.Name == "get_transform") continue;
				return called.Name == "Instantiate" || called.Name == "AddChild" || called.Name == "AddComponent"
					|| called.IsConstructor && called.DeclaringType == typeof(GameObject);
			}
			return false;
		}

		// A serialized field that the type's own code fills with an object it makes (as `if (x == null) x = Instantiate(...)`):
		// the prefab leaves it empty.
		internal static bool MadeByCode(FieldInfo f) { return Fields(f.DeclaringType).made.Contains(f); }

		// A serialized field whose object's parent the type's own code reaches (as `label.transform.parent` or a widget's `parent`): in the prefab it sits in a container of its own.
		internal static bool ParentReached(FieldInfo f) { return Fields(f.DeclaringType).parentReached.Contains(f); }

		// The caller's code after the call it is making to the callee: the first such call from the statement that the caller is at.
		static List<Instruction> AfterCall(MethodBase caller, int offset, MethodBase callee)
		{
			var code = Read(caller);
			int at = -1;
			for (int i = 0; i < code.Count && (at < 0 || code[at].offset < offset); i++)
				if (IsCall(code[i]) && Resolve<MethodBase>(caller, code[i].token) == callee) at = i;
			return at < 0 ? new List<Instruction>() : code.GetRange(at + 1, code.Count - at - 1);
		}

		static Type FromCaller(StackFrame frame, MethodBase callee, bool component)
		{
			var caller = frame.GetMethod();
			if (caller == null) return null;
			var key = (caller, frame.GetILOffset(), callee, component);
			if (callers.TryGetValue(key, out var type)) return type;
			var after = AfterCall(caller, key.Item2, callee);
			if (!component)
			{
				if (after.Count > 0 && (after[0].op == OpCodes.Castclass || after[0].op == OpCodes.Isinst)) type = Resolve<Type>(caller, after[0].token);
			}
			else for (int i = 1; i < after.Count; i++)
			{
				if (!IsCall(after[i]) || !(Resolve<MethodBase>(caller, after[i].token) is MethodInfo m) || m.Name != "GetComponent" || !m.IsGenericMethod) continue;
				string before = after[i - 1].op.Name;
				if (before.StartsWith("ldloc") || before.StartsWith("ldelem")) type = m.GetGenericArguments()[0];
				break;
			}
			return callers[key] = type;
		}

		// The type that the caller casts the callee's result to (castclass or isinst right after the call), or null.
		internal static Type CastOfResult(StackFrame caller, MethodBase callee) { return FromCaller(caller, callee, false); }

		// The component type that the caller first takes, with GetComponent<T>, straight from an object it found through the callee, or null.
		internal static Type ComponentTakenFromResult(StackFrame caller, MethodBase callee) { return FromCaller(caller, callee, true); }
	}
}
