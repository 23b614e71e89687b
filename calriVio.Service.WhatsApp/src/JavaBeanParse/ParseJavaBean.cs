using System;
using System.Collections.Generic;
using System.Text;

namespace calriVio.Service.WhatsApp.JavaBeanParse
{
    /// <summary>
    /// Reads one object written by Java's ObjectOutputStream: the class name and every field of
    /// the class and its superclasses in fieIds (object fields carry their own fieIds), and the
    /// objects a class writes itself (such as the elements of an ArrayList) in data.
    /// </summary>
    public class ParseJavaBean
    {
        private const int BaseHandle = 0x7e0000;
        private readonly byte[] _bytes;
        private int _pos;
        private readonly List<object> _handles = new List<object>();

        private class ClassDesc : JsBean
        {
            public ClassDesc Super;
        }

        public ParseJavaBean(byte[] bytes)
        {
            _bytes = bytes;
        }

        public JsBean execute()
        {
            _pos = 0;
            _handles.Clear();
            if (ReadShort() != unchecked((short)0xACED))
                throw new FormatException("not a Java serialization stream");
            ReadShort();
            return ReadContent() as JsBean;
        }

        private object ReadContent()
        {
            byte tc = _bytes[_pos++];
            switch (tc)
            {
                case 0x70: return null;
                case 0x71: return _handles[Bits.getInt(_bytes, Advance(4)) - BaseHandle];
                case 0x72:
                case 0x7D: _pos--; return ReadClassDesc();
                case 0x73: return ReadNewObject();
                case 0x74: return AddHandle(ReadUtf(ReadShort() & 0xFFFF));
                case 0x7C: return AddHandle(ReadUtf((int)Bits.getLong(_bytes, Advance(8))));
                case 0x75: return ReadNewArray();
                case 0x76: ReadClassDesc(); return AddHandle(null);
                case 0x77: return ReadBlock(_bytes[_pos++]);
                case 0x7A: return ReadBlock(Bits.getInt(_bytes, Advance(4)));
                case 0x7E:
                    ReadClassDesc();
                    int handle = _handles.Count;
                    AddHandle(null);
                    return _handles[handle] = ReadContent();
                case 0x79: _handles.Clear(); return ReadContent();
                default: throw new FormatException("unknown type code 0x" + tc.ToString("x2") + " at " + (_pos - 1));
            }
        }

        private ClassDesc ReadClassDesc()
        {
            byte tc = _bytes[_pos++];
            if (tc == 0x70)
                return null;
            if (tc == 0x71)
                return (ClassDesc)_handles[Bits.getInt(_bytes, Advance(4)) - BaseHandle];
            var desc = new ClassDesc { fieIds = new List<FieId>() };
            if (tc == 0x7D)
            {
                AddHandle(desc);
                int count = Bits.getInt(_bytes, Advance(4));
                for (int i = 0; i < count; i++)
                    ReadUtf(ReadShort() & 0xFFFF);
            }
            else if (tc == 0x72)
            {
                desc.name = ReadUtf(ReadShort() & 0xFFFF);
                desc.suid = Bits.getLong(_bytes, Advance(8));
                AddHandle(desc);
                desc.flags = _bytes[_pos++];
                desc.fieIdsCount = ReadShort();
                for (int i = 0; i < desc.fieIdsCount; i++)
                {
                    var field = new FieId { sign = ((char)_bytes[_pos++]).ToString() };
                    field.name = ReadUtf(ReadShort() & 0xFFFF);
                    if (field.sign == "L" || field.sign == "[")
                    {
                        field.fieId = ReadContent() as string;
                        desc.numObjFields++;
                        if (desc.firstObjIndex == 0 && desc.numObjFields == 1)
                            desc.firstObjIndex = i;
                    }
                    else
                    {
                        field.offset = desc.primDataSize;
                        desc.primDataSize += PrimSize(field.sign[0]);
                    }
                    desc.fieIds.Add(field);
                }
            }
            else
            {
                throw new FormatException("class description expected at " + (_pos - 1));
            }
            SkipAnnotation(null);
            desc.Super = ReadClassDesc();
            return desc;
        }

        private JsBean ReadNewObject()
        {
            var desc = ReadClassDesc();
            var bean = new JsBean { name = desc.name, suid = desc.suid, flags = desc.flags, fieIds = new List<FieId>() };
            AddHandle(bean);
            var data = new List<object>();
            var chain = new List<ClassDesc>();
            for (var d = desc; d != null; d = d.Super)
                chain.Insert(0, d);
            foreach (var d in chain)
            {
                if ((d.flags & 0x04) != 0)
                {
                    SkipAnnotation(data);
                    continue;
                }
                var prim = new byte[d.primDataSize];
                Array.Copy(_bytes, Advance(d.primDataSize), prim, 0, d.primDataSize);
                foreach (var f in d.fieIds)
                {
                    var value = new FieId { name = f.name, sign = f.sign, fieId = f.fieId, offset = f.offset };
                    if (f.sign == "L" || f.sign == "[")
                    {
                        value.data = ReadContent();
                        value.fieIds = (value.data as JsBean)?.fieIds;
                    }
                    else
                    {
                        value.data = ReadPrim(f.sign[0], prim, f.offset);
                    }
                    bean.fieIds.Add(value);
                }
                if ((d.flags & 0x01) != 0)
                    SkipAnnotation(data);
            }
            bean.fieIdsCount = bean.fieIds.Count;
            bean.data = data;
            return bean;
        }

        private object ReadNewArray()
        {
            var desc = ReadClassDesc();
            int handle = _handles.Count;
            AddHandle(null);
            int size = Bits.getInt(_bytes, Advance(4));
            char type = desc.name[1];
            object result;
            if (type == 'B')
            {
                var bytes = new byte[size];
                Array.Copy(_bytes, Advance(size), bytes, 0, size);
                result = bytes;
            }
            else
            {
                var list = new List<object>();
                for (int i = 0; i < size; i++)
                {
                    if (type == 'L' || type == '[')
                        list.Add(ReadContent());
                    else
                        list.Add(ReadPrim(type, _bytes, Advance(PrimSize(type))));
                }
                result = list;
            }
            _handles[handle] = result;
            return result;
        }

        private void SkipAnnotation(List<object> objects)
        {
            while (_bytes[_pos] != 0x78)
            {
                bool block = _bytes[_pos] == 0x77 || _bytes[_pos] == 0x7A;
                var value = ReadContent();
                if (!block)
                    objects?.Add(value);
            }
            _pos++;
        }

        private static object ReadPrim(char type, byte[] b, int off)
        {
            switch (type)
            {
                case 'Z': return Bits.getBoolean(b, off);
                case 'B': return (sbyte)b[off];
                case 'C': return Bits.getChar(b, off);
                case 'S': return Bits.getShort(b, off);
                case 'I': return Bits.getInt(b, off);
                case 'F': return BitConverter.ToSingle(BitConverter.GetBytes(Bits.getInt(b, off)), 0);
                case 'J': return Bits.getLong(b, off);
                case 'D': return BitConverter.Int64BitsToDouble(Bits.getLong(b, off));
                default: throw new FormatException("unknown field type " + type);
            }
        }

        private static int PrimSize(char type)
        {
            switch (type)
            {
                case 'Z':
                case 'B': return 1;
                case 'C':
                case 'S': return 2;
                case 'I':
                case 'F': return 4;
                default: return 8;
            }
        }

        private byte[] ReadBlock(int length)
        {
            var block = new byte[length];
            Array.Copy(_bytes, Advance(length), block, 0, length);
            return block;
        }

        private object AddHandle(object value)
        {
            _handles.Add(value);
            return value;
        }

        private int Advance(int count)
        {
            int start = _pos;
            _pos += count;
            return start;
        }

        private short ReadShort()
        {
            return Bits.getShort(_bytes, Advance(2));
        }

        /// <summary>
        /// Java's modified UTF-8: a null char is two bytes, and supplementary characters are two
        /// three-byte surrogates.
        /// </summary>
        private string ReadUtf(int length)
        {
            var sb = new StringBuilder(length);
            int end = Advance(length) + length;
            for (int i = end - length; i < end;)
            {
                int b = _bytes[i++];
                if (b < 0x80)
                    sb.Append((char)b);
                else if ((b & 0xE0) == 0xC0)
                    sb.Append((char)(((b & 0x1F) << 6) | (_bytes[i++] & 0x3F)));
                else
                {
                    sb.Append((char)(((b & 0x0F) << 12) | ((_bytes[i] & 0x3F) << 6) | (_bytes[i + 1] & 0x3F)));
                    i += 2;
                }
            }
            return sb.ToString();
        }
    }
}
