/*
 * Part of the stand-in for the game's server, written for this client: one connection. It reads
 * the client's plain opening frame, sends the key (Opcodes.ToClient.SessionKey, plain), and from
 * then on reads and writes frames as src/Opcodes.cs describes them (opcode, length high byte,
 * length low byte, payload; every byte XORed with key[i], i counted per direction from 0 and
 * wrapping at the key's length). Each request is logged and answered from what it carried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;

public class Session
{
	private readonly TcpClient client;
	private readonly NetworkStream stream;
	private readonly string tag;
	private readonly object writeLock = new object();
	private byte[] key;
	private int readIndex;
	private int writeIndex;
	private Account account;
	private Character character;
	private bool inWorld;

	public Session(TcpClient client, int number)
	{
		this.client = client;
		stream = client.GetStream();
		tag = "#" + number;
	}

	public bool HasKey => key != null;

	public string Tag => tag;

	public bool Connected => client.Connected;

	public void Run()
	{
		Program.Log(tag + " connected from " + client.Client.RemoteEndPoint);
		try
		{
			sbyte opening = (sbyte)ReadByte();
			int length = ReadByte() << 8 | ReadByte();
			ReadBytes(length);
			Program.Log(tag + " <- opening frame (" + opening + ") len=" + length);
			byte[] newKey = new byte[16];
			RandomNumberGenerator.Fill(newKey);
			Send(Opcodes.ToClient.SessionKey, newKey, "key=" + Convert.ToHexString(newKey) + " (plain)");
			ServerMessages.Happened(this, "connect");
			while (true)
			{
				sbyte opcode = (sbyte)ReadByte();
				length = ReadByte() << 8 | ReadByte();
				byte[] payload = ReadBytes(length);
				string name = OpcodeNames.ToServer(opcode);
				Dictionary<string, object> fields = new Dictionary<string, object>();
				string text = RequestLayouts.Decode(name, payload, fields);
				Program.Log(tag + " <- " + name + " (" + opcode + ") len=" + length + text);
				Answer(name, fields);
				ServerMessages.Happened(this, name);
			}
		}
		catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException)
		{
		}
		catch (Exception ex)
		{
			Program.Log(tag + " stopped: " + ex);
		}
		finally
		{
			client.Close();
			Program.Log(tag + " closed");
		}
	}

	private void Answer(string name, Dictionary<string, object> fields)
	{
		// The character in the world before this request (not the one it chooses).
		Character before = character;
		switch (name)
		{
			case "SubmitAccountLogin":
			case "Login":
			case "SendSavedGuestLogin":
			case "SendAccountLogin":
				// type 1 is the automatic (guest) login, whose password the client does not keep.
				LogIn(Text(fields, "account"), Text(fields, "password"), !(fields.TryGetValue("type", out object type) && (sbyte)type == 1));
				break;
			case "SendLogin":
				// The register page: a saved guest's account (and characters) takes the new name and
				// password; without one the account is made new. Either way it then logs in.
				if (Accounts.Bind(Text(fields, "guestUser"), Text(fields, "account"), Text(fields, "password")))
				{
					Program.Log(tag + " guest \"" + Text(fields, "guestUser") + "\" bound to \"" + Text(fields, "account") + "\"");
				}
				LogIn(Text(fields, "account"), Text(fields, "password"), true);
				break;
			case "SendLoginAlt":
				LogIn(Text(fields, "account"), Text(fields, "password"), true);
				break;
			case "RequestNewGuestAccount":
			case "RequestGuestLogin":
			case "RegisterGuest":
			case "RegisterNew":
			case "RegisterQuick":
			case "SendRegister":
			case "SendMessage":
				// The client asks for a new guest with an empty text.
				if (Text(fields, "text") == string.Empty)
				{
					LogIn(Accounts.NewGuestName(), string.Empty, false);
				}
				break;
			case "RequestDataUpdate":
				Send(Opcodes.ToClient.ReadNetworkResources, Content.DataUpdate(), "data version=" + Content.DataVersion + " six tables (NR_image: 0 rows)");
				break;
			case "RequestMapUpdate":
				Send(Opcodes.ToClient.HandleServerMessage, Content.MapUpdate(), "sub=6 map data version=" + Content.MapVersion + " maps=" + Content.MapNames.Length + " npcTemplates=2 monsterTemplates=1");
				break;
			case "RequestSkillUpdate":
				Send(Opcodes.ToClient.HandleServerMessage, Content.SkillUpdate(), "sub=7 skill data version=" + Content.SkillVersion + " bean tree nodes=2 stages=3,2");
				break;
			case "RequestItemUpdate":
				foreach (byte[] block in Content.ItemUpdates())
				{
					Send(Opcodes.ToClient.HandleServerMessage, block, "sub=8 item data version=" + Content.ItemVersion + " block=" + (sbyte)block[2]);
				}
				break;
			case "SendCharacterMove":
				if (character != null && fields.ContainsKey("y"))
				{
					character.X = (short)fields["x"];
					character.Y = (short)fields["y"];
					// A move that ends in the map's gateway takes the character to the other map.
					if (inWorld && Content.InGateway(character))
					{
						string from = Content.MapNames[character.Map];
						Content.ChangeMap(character);
						SendMap("map change from " + from + " to ");
					}
				}
				break;
			case "RequestJoin":
				// The menu's "Change zone": the same map in its next zone.
				if (inWorld)
				{
					character.Zone = (sbyte)((character.Zone + 1) % Content.Zones);
					SendMap("zone change on ");
				}
				break;
			case "ConfirmClientReady":
			case "ConfirmItemsLoaded":
				if (account != null && character == null)
				{
					SendCharacterList();
				}
				break;
			case "CreateCharacter":
				if (account != null && character == null)
				{
					Character made = Accounts.Create(account, Text(fields, "name"), fields.TryGetValue("race", out object race) ? (sbyte)race : (sbyte)0, fields.TryGetValue("hair", out object hair) ? (sbyte)hair : (sbyte)0);
					Program.Log(tag + " character created for \"" + account.Name + "\": id=" + made.Id + " name=\"" + made.Name + "\" race=" + made.Race + " hair=" + made.Hair);
					SendCharacterList();
				}
				break;
			case "SendRequest":
				// On the choose screen the request carries the chosen row.
				if (account != null && character == null && fields.TryGetValue("index", out object row) && (int)row >= 0 && (int)row < account.Characters.Count)
				{
					character = account.Characters[(int)row];
					EnterWorld();
				}
				break;
		}
		Social.Answer(this, before, name, fields);
		TutorialSteps.Answer(this, before, name, fields);
		Bag.Answer(this, before, name, fields);
		Activities.Answer(this, before, name, fields);
	}

	private static string Text(Dictionary<string, object> fields, string name)
	{
		return fields.TryGetValue(name, out object value) ? (string)value : string.Empty;
	}

	private void LogIn(string account, string password, bool checkPassword)
	{
		Account found = account == string.Empty ? null : Accounts.LogIn(account, password, checkPassword);
		if (found == null)
		{
			Program.Log(tag + " login refused: no account name, or a wrong password for \"" + account + "\"");
			return;
		}
		this.account = found;
		character = null;
		inWorld = false;
		Send(Opcodes.ToClient.HandleServerMessage, Content.LoginAccepted(), "sub=4 login accepted for \"" + account + "\" versions data=" + Content.DataVersion + " map=" + Content.MapVersion + " skill=" + Content.SkillVersion + " item=" + Content.ItemVersion + " exp levels=5");
	}

	/// <summary>
	/// The account's characters: none opens the client's create screen, any its choose screen.
	/// </summary>
	private void SendCharacterList()
	{
		List<string> names = account.Characters.ConvertAll(c => "\"" + c.Name + "\" (head " + c.Head + " body " + c.Body + " legs " + c.Legs + ")");
		Send(Opcodes.ToClient.ReadCharacterList, Content.CharacterList(account), "characters of \"" + account.Name + "\": " + (names.Count == 0 ? "none" : string.Join(", ", names)));
	}

	/// <summary>
	/// Once a character is chosen: the character, its own info, its tutorial step and its map,
	/// which makes the client enter the world.
	/// </summary>
	private void EnterWorld()
	{
		if (character == null || inWorld)
		{
			return;
		}
		inWorld = true;
		Send(Opcodes.ToClient.HandlePacket, Content.CharacterLoad(character), "sub=0 character id=" + character.Id + " name=\"" + character.Name + "\" head=" + character.Head + " equipment=2 bag=3 panels=10");
		Send(Opcodes.ToClient.HandlePacket, Content.PlayerInfo(character), "sub=7 player info hp=" + character.Hp + "/" + character.MaxHp + " defense=" + character.Defense + " critical=" + character.Crit + "%");
		TutorialSteps.Enter(this, character);
		SendMap("entering ");
		Activities.Enter(this, character);
	}

	/// <summary>
	/// The character's map: the map info (kept by the client), then the map template that makes
	/// it load both.
	/// </summary>
	private void SendMap(string why)
	{
		Send(Opcodes.ToClient.LoadMapInfo, Content.MapInfo(character), why + Content.MapNames[character.Map] + " zone " + character.Zone + ": player x=" + character.X + " y=" + character.Y);
		Send(Opcodes.ToClient.HandleServerMessage, Content.MapTemplate(), "sub=10 map template " + Content.MapWidth + "x" + Content.MapHeight);
	}

	/// <summary>
	/// Writes one frame, scrambled once the key has been sent; the key frame itself goes plain.
	/// </summary>
	public void Send(sbyte opcode, byte[] payload, string text)
	{
		lock (writeLock)
		{
			byte[] frame = new byte[payload.Length + 3];
			frame[0] = (byte)opcode;
			frame[1] = (byte)(payload.Length >> 8);
			frame[2] = (byte)payload.Length;
			payload.CopyTo(frame, 3);
			if (key != null)
			{
				for (int i = 0; i < frame.Length; i++)
				{
					frame[i] ^= key[writeIndex];
					writeIndex = (writeIndex + 1) % key.Length;
				}
			}
			try
			{
				stream.Write(frame, 0, frame.Length);
			}
			catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
			{
				Program.Log(tag + " cannot send " + OpcodeNames.ToClient(opcode) + ": " + ex.Message);
				return;
			}
			if (key == null && opcode == Opcodes.ToClient.SessionKey)
			{
				key = payload;
			}
			Program.Log(tag + " -> " + OpcodeNames.ToClient(opcode) + " (" + opcode + ") len=" + payload.Length + " " + text);
		}
	}

	private int ReadByte()
	{
		int value = stream.ReadByte();
		if (value < 0)
		{
			throw new IOException("the client closed the connection");
		}
		if (key != null)
		{
			value ^= key[readIndex];
			readIndex = (readIndex + 1) % key.Length;
		}
		return value;
	}

	private byte[] ReadBytes(int length)
	{
		byte[] data = new byte[length];
		for (int i = 0; i < length; i++)
		{
			data[i] = (byte)ReadByte();
		}
		return data;
	}
}
