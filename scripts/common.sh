# Shared steps of scripts/test.sh and scripts/start.sh: packages, database, stand-ins.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN=/tmp/pms-run
mkdir -p "$RUN"

install_packages() {
    local missing=""
    # the directory stand-in's domain and admin password, as Web.config's ADPath names them
    echo "slapd slapd/domain string pms.local
slapd shared/organization string pms
slapd slapd/password1 password adminpwd
slapd slapd/password2 password adminpwd" | debconf-set-selections
    for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server python3-aiosmtpd slapd; do
        dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
    done
    if [ -n "$missing" ]; then
        apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
    fi
}

# start_database NAME: starts MariaDB, makes the user pms and, when NAME is given, loads the schema into it anew.
start_database() {
    service mariadb start >/dev/null
    mysql -e "CREATE USER IF NOT EXISTS 'pms'@'localhost' IDENTIFIED BY 'pms_pwd'; CREATE USER IF NOT EXISTS 'pms'@'127.0.0.1' IDENTIFIED BY 'pms_pwd';
              GRANT ALL ON *.* TO 'pms'@'localhost'; GRANT ALL ON *.* TO 'pms'@'127.0.0.1';"
    if [ -n "${1:-}" ]; then
        mysql -e "DROP DATABASE IF EXISTS $1; CREATE DATABASE $1;"
        mysql "$1" < "$ROOT/src/Database/schema.sql"
    fi
}

# The mail stand-in, with a certificate for localhost that Mono trusts.
start_smtp() {
    if [ ! -f "$RUN/cert.pem" ]; then
        openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj "/CN=localhost" \
            -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" -keyout "$RUN/key.pem" -out "$RUN/cert.pem" 2>/dev/null
        cert-sync "$RUN/cert.pem" >/dev/null
    fi
    pkill -f stubs/smtp_server.py || true
    /usr/bin/python3 "$ROOT/stubs/smtp_server.py" "$RUN/cert.pem" "$RUN/key.pem" pms@localhost mailpwd > "$RUN/smtp.log" 2>&1 &
}

# The SMS gateway stand-in: an nginx server on 127.0.0.1:8081 that logs each request to $RUN/sms.log.
start_sms() {
    nginx -c "$RUN/sms.conf" -s stop 2>/dev/null || true
    sed -e "s#@RUN@#$RUN#g" "$ROOT/stubs/sms_gateway.conf" > "$RUN/sms.conf"
    nginx -c "$RUN/sms.conf"
}

# The directory stand-in (for Active Directory): slapd.
start_directory() {
    service slapd start >/dev/null
}
