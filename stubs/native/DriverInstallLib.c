/*
 * Stands in for the printer maker's native DriverInstallLib.dll, which 001's DriverInstallUtil
 * imports: InitInstallUtils, SetLogFile, Install, Update, Uninstall, GetInstallationState and
 * Diagnostic.
 *
 * The installed drivers are the lines of $WINDOWS_STANDIN/InstalledDrivers.txt, one driver a
 * line, three fields separated by tabs (UTF-8):
 *   <driver name>\t<driver option>\t<INF path>
 * e.g. Syranex M610\tM610\t/opt/app/printerInformation/Drivers/M610/SyranexM610.inf
 * InitInstallUtils selects the driver option. Install and Update read the driver name from the
 * INF (the first model of the models section that [Manufacturer] names) and record it for the
 * selected option, replacing that option's earlier record; they fail when the INF cannot be
 * read or names no model. Uninstall removes the records of a driver name (none there is no
 * failure). GetInstallationState answers 1 when the selected option has a record, else 0.
 * Diagnostic writes DriverInstallDiagnostic.txt, the installed drivers, into the folder it is
 * given. Once SetLogFile has named a log, every call is appended to it with its result;
 * SetLogFile answers whether that log can be opened.
 * INF paths may use backslashes, as on Windows; a bool result is 1 or 0 (a 4-byte BOOL).
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char selectedOption[256];
static char logPath[4096];

static void log_call(const char *format, ...)
{
	FILE *f;
	va_list args;

	if (!logPath[0] || !(f = fopen(logPath, "a")))
		return;
	va_start(args, format);
	vfprintf(f, format, args);
	va_end(args);
	fputc('\n', f);
	fclose(f);
}

static const char *text(const char *value)
{
	return value ? value : "";
}

static int state_path(char *path, size_t size)
{
	const char *standin = getenv("WINDOWS_STANDIN");

	if (!standin)
		return 0;
	snprintf(path, size, "%s/InstalledDrivers.txt", standin);
	return 1;
}

static char *trim(char *s)
{
	char *end;

	while (*s == ' ' || *s == '\t')
		s++;
	end = s + strlen(s);
	while (end > s && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r' || end[-1] == '\n'))
		*--end = 0;
	return s;
}

/* The first model's name in the models section that the first [Manufacturer] entry names. */
static int inf_driver_name(const char *infPath, char *name, size_t size)
{
	char path[4096], line[1024], section[256] = "", models[256] = "";
	int pass, i;
	FILE *f;

	snprintf(path, sizeof path, "%s", infPath);
	for (i = 0; path[i]; i++)
		if (path[i] == '\\')
			path[i] = '/';
	for (pass = 0; pass < 2; pass++) {
		if (!(f = fopen(path, "r")))
			return 0;
		while (fgets(line, sizeof line, f)) {
			char *s = trim(line), *value;

			if (*s == ';' || !*s)
				continue;
			if (*s == '[') {
				s[strcspn(s, "]")] = 0;
				snprintf(section, sizeof section, "%s", trim(s + 1));
				continue;
			}
			if (!(value = strchr(s, '=')))
				continue;
			*value++ = 0;
			if (pass == 0 && !models[0] && strcasecmp(section, "Manufacturer") == 0) {
				value[strcspn(value, ",")] = 0;
				snprintf(models, sizeof models, "%s", trim(value));
			} else if (pass == 1 && models[0] && strncasecmp(section, models, strlen(models)) == 0
				&& (section[strlen(models)] == 0 || section[strlen(models)] == '.')) {
				s = trim(s);
				if (*s == '"') {
					s++;
					s[strcspn(s, "\"")] = 0;
				}
				snprintf(name, size, "%s", s);
				fclose(f);
				return 1;
			}
		}
		fclose(f);
	}
	return 0;
}

/*
 * Rewrites the state file without the records whose field (0 the driver name, 1 the option)
 * equals value, then appends record when it is not NULL.
 */
static int rewrite_state(int field, const char *value, const char *record)
{
	char path[4096], temp[4200], line[8192], copy[8192];
	FILE *in, *out;

	if (!state_path(path, sizeof path))
		return 0;
	snprintf(temp, sizeof temp, "%s.new", path);
	if (!(out = fopen(temp, "w")))
		return 0;
	if ((in = fopen(path, "r"))) {
		while (fgets(line, sizeof line, in)) {
			char *fields[2];

			snprintf(copy, sizeof copy, "%s", line);
			fields[0] = strtok(copy, "\t\r\n");
			fields[1] = fields[0] ? strtok(NULL, "\t\r\n") : NULL;
			if (fields[field] && strcmp(fields[field], value) == 0)
				continue;
			fputs(line, out);
		}
		fclose(in);
	}
	if (record)
		fprintf(out, "%s\n", record);
	fclose(out);
	return rename(temp, path) == 0;
}

static int record_driver(const char *infPath)
{
	char name[512], record[8192];

	if (!infPath || !inf_driver_name(infPath, name, sizeof name))
		return 0;
	snprintf(record, sizeof record, "%s\t%s\t%s", name, selectedOption, infPath);
	return rewrite_state(1, selectedOption, record);
}

int InitInstallUtils(const char *driverOption, const char *options)
{
	snprintf(selectedOption, sizeof selectedOption, "%s", text(driverOption));
	log_call("InitInstallUtils(%s, %s) = 1", text(driverOption), text(options));
	return 1;
}

int SetLogFile(const char *logFilePath, int logLevel)
{
	FILE *f;

	snprintf(logPath, sizeof logPath, "%s", text(logFilePath));
	if (!(f = fopen(logPath, "a")))
		return 0;
	fclose(f);
	log_call("SetLogFile(%s, %d) = 1", logPath, logLevel);
	return 1;
}

int Install(const char *infPath)
{
	int result = record_driver(infPath);

	log_call("Install(%s) = %d [option %s]", text(infPath), result, selectedOption);
	return result;
}

int Update(const char *infPath, const char *langMonitorDllName)
{
	int result = record_driver(infPath);

	log_call("Update(%s, %s) = %d [option %s]", text(infPath), text(langMonitorDllName), result, selectedOption);
	return result;
}

int Uninstall(const char *driverName, const char *langMonitorDllName)
{
	int result = driverName && *driverName && rewrite_state(0, driverName, NULL);

	log_call("Uninstall(%s, %s) = %d", text(driverName), text(langMonitorDllName), result);
	return result;
}

int GetInstallationState(void)
{
	char path[4096], line[8192];
	int state = 0;
	FILE *f;

	if (state_path(path, sizeof path) && (f = fopen(path, "r"))) {
		while (!state && fgets(line, sizeof line, f)) {
			char *option = strchr(line, '\t');
			if (option && strncmp(option + 1, selectedOption, strlen(selectedOption)) == 0
				&& option[1 + strlen(selectedOption)] == '\t')
				state = 1;
		}
		fclose(f);
	}
	log_call("GetInstallationState() = %d [option %s]", state, selectedOption);
	return state;
}

int Diagnostic(const char *outputFolder)
{
	char path[4096], line[8192];
	FILE *in, *out;
	int result = 0;

	snprintf(path, sizeof path, "%s/DriverInstallDiagnostic.txt", text(outputFolder));
	if ((out = fopen(path, "w"))) {
		fprintf(out, "Installed drivers (name, option, INF):\n");
		if (state_path(path, sizeof path) && (in = fopen(path, "r"))) {
			while (fgets(line, sizeof line, in))
				fputs(line, out);
			fclose(in);
		}
		fclose(out);
		result = 1;
	}
	log_call("Diagnostic(%s) = %d", text(outputFolder), result);
	return result;
}
